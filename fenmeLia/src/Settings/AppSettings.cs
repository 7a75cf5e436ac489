/*
 * Maps the JSON settings file onto nested plain objects. Load reads the whole file, and Json.NET
 * fills properties by name, ignoring case. Any section absent from the file stays null, and a
 * missing number such as Branch stays 0.
 */
using Newtonsoft.Json;
using System.IO;

namespace fenmeLia.Settings
{
    /// <summary>
    /// The plug-in's settings, read from fenmeLia.settings.json beside the plug-in.
    /// </summary>
    public class AppSettings
    {
        public LoginSettings LoginSettings { get; set; }
        public FirmInfo FirmInfo { get; set; }
        public UserInfo UserInfo { get; set; }
        public DbInfo DbInfo { get; set; }
        public string NetsisLicenseValue { get; set; }

        /// <summary>
        /// Throws if the file cannot be read. A file holding only "null" gives a null result, and
        /// Plugin.Start then fails when it reads DbInfo.Connection.
        /// </summary>
        public static AppSettings Load(string path) => JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(path));
    }

    /// <summary>
    /// The banking service: its address, ending in "/", and the firm's client credentials.
    /// </summary>
    public class LoginSettings
    {
        public string Connection { get; set; }
        public string LogoCcClientId { get; set; }
        public string LogoCcClientSecret { get; set; }
    }

    public class FirmInfo
    {
        public string Id { get; set; }
        public string VknTckn { get; set; }
        public string Username { get; set; }
        public string Title { get; set; }
        public string FirmName { get; set; }
        public string PhoneNumber { get; set; }
        public string AppVersion { get; set; }
        public string SSOToken { get; set; }
        public int Branch { get; set; }
    }

    public class UserInfo
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// The ERP company database.
    /// </summary>
    public class DbInfo
    {
        /// <summary>
        /// Plugin.Start passes this string to the VoucherType table.
        /// </summary>
        public string Connection { get; set; }
        public string DatabaseName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
