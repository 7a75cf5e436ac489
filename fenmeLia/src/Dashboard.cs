using fenmeLia.Process;
using System;
using System.Windows.Forms;

namespace fenmeLia
{
    /// <summary>
    /// The plug-in's main window: the banking service's dashboard page, whose script reaches the
    /// plug-in through the Scripting object.
    /// </summary>
    public class Dashboard : Form
    {
        private readonly WebBrowser webBrowser;

        /// <summary>
        /// Set by the page once its notification is open.
        /// </summary>
        public bool hasOpened;

        public Dashboard(Logic logic)
        {
            Text = "Online Hesap Özeti";
            Width = 1100;
            Height = 700;
            StartPosition = FormStartPosition.CenterScreen;
            webBrowser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            Controls.Add(webBrowser);
            webBrowser.ObjectForScripting = new Scripting(logic, webBrowser, this);
            NavigateToDashboard();
        }

        public void NavigateToDashboard() => webBrowser.Navigate(new Uri(ProcessHelper.AppSettings.LoginSettings.Connection + "dashboard"));
    }
}
