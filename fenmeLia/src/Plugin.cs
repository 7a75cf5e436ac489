using eLogoBanking.Common;
using eLogoBanking.Common.ExternalTables;
using fenmeLia.Process;
using fenmeLia.Settings;
using System.IO;

namespace fenmeLia
{
    /// <summary>
    /// The plug-in's start, called by the ERP host: reads the settings beside the plug-in, sets
    /// up the log and the slip type table, and shows the dashboard.
    /// </summary>
    public static class Plugin
    {
        public static Dashboard Start()
        {
            string folder = Path.GetDirectoryName(typeof(Plugin).Assembly.Location);
            ProcessHelper.AppSettings = AppSettings.Load(Path.Combine(folder, "fenmeLia.settings.json"));
            ProcessHelper.Log = new Log(Path.Combine(folder, "Logs", "fenmeLia.log"));
            ProcessHelper.VoucherTypeTable = new VoucherType(ProcessHelper.AppSettings.DbInfo.Connection, ProcessHelper.Log);
            ProcessHelper.Dashboard = new Dashboard(new Logic());
            ProcessHelper.Dashboard.Show();
            return ProcessHelper.Dashboard;
        }
    }
}
