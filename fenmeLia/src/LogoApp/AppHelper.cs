using fenmeLia.LogoApp.Models;
using NAF.Plugin;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace fenmeLia.LogoApp
{
    /// <summary>
    /// Hands lookups, ERP form openings and the trusted key to the host's plug-in services.
    /// </summary>
    public class AppHelper
    {
        private static readonly AppHelper instance = new AppHelper();

        public enum ModeTypes
        {
            Show,
            Update
        }

        public static AppHelper Instance() => instance;

        public AppSettingConfig GetAppSettingConfig() => PluginHost.Services?.AppSettingConfig();

        /// <summary>
        /// Opens the host's lookup window; answers JSON whose result_Data is the picked value.
        /// </summary>
        public string OpenLookUp(NetsisNetLookUp netLookUp)
        {
            string picked = PluginHost.Services.OpenLookUp(netLookUp.ViewName, netLookUp.WhereClause, netLookUp.LookUpCation,
                netLookUp.LookUpFields.Select(f => new KeyValuePair<string, string>(f.FieldName, f.FieldCaption)).ToList(), netLookUp.ReturnIndex);
            return new JObject { ["result_Data"] = picked }.ToString();
        }

        public void OpenNetsisForm(int mainFormId, int subFormId, List<string> parameters, ModeTypes modeType) =>
            PluginHost.Services.OpenForm(mainFormId, subFormId, parameters, modeType.ToString());

        public string GetNetsisTrustedUpkey() => PluginHost.Services.TrustedKey();
    }
}

namespace fenmeLia.LogoApp.Models
{
    /// <summary>
    /// A lookup window: the view, its filter, the fields shown and the 1-based field answered.
    /// </summary>
    public class NetsisNetLookUp
    {
        public List<NetsisLookUpFields> LookUpFields { get; set; } = new List<NetsisLookUpFields>();
        public string LookUpCation { get; set; }
        public int ReturnIndex { get; set; }
        public string ViewName { get; set; }
        public string WhereClause { get; set; }
    }

    public class NetsisLookUpFields
    {
        public string FieldCaption { get; set; }
        public string FieldName { get; set; }
        public int FieldType { get; set; }
    }
}
