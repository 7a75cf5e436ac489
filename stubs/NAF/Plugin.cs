// Stand-in for the ERP host's plug-in framework (NAF): the base form of plug-in windows and the
// services the host lends its plug-ins (lookup window, opening an ERP form, trusted key, app
// settings). The host stand-in (stubs/Host) provides the services.
using System.Collections.Generic;
using System.Windows.Forms;

namespace NAF.Plugin.UI
{
    public class LogoBaseForm : Form
    {
        public string FormCaption
        {
            get => Text;
            set => Text = value;
        }
    }
}

namespace NAF.Plugin
{
    /// <summary>
    /// The plug-in's app settings as the host keeps them.
    /// </summary>
    public class AppSettingConfig
    {
        public string group { get; set; }
    }

    public interface IHostServices
    {
        /// <summary>
        /// Lists the view's rows (the filter applied, the fields as columns) and answers the
        /// picked row's field at the 1-based returnIndex, or an empty string when nothing is
        /// picked.
        /// </summary>
        string OpenLookUp(string viewName, string whereClause, string caption, IList<KeyValuePair<string, string>> fieldNamesAndCaptions, int returnIndex);

        void OpenForm(int mainFormId, int subFormId, IList<string> parameters, string mode);

        string TrustedKey();

        AppSettingConfig AppSettingConfig();
    }

    public static class PluginHost
    {
        public static IHostServices Services { get; set; }
    }
}
