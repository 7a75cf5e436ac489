/*
 * Bridges page script in a hosted WebBrowser to the desktop side: script calls these public
 * methods, which forward to Dashboard, Logic or the lookup dialog. Results go back into the page
 * by calling named script functions through InvokeScript, passing "OngorulenResponse" the forecast
 * data and passing "SettingsResponse" the lookup value. The constructor takes the three
 * collaborators and stores them unchanged, and every method depends on them being non-null. The
 * user32 imports and window constants give Win32 access to window parenting, placement and style.
 */
using fenmeLia.LogoApp.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace fenmeLia.Process
{
    /// <summary>
    /// COM visibility is required for an object that WebBrowser exposes to script as
    /// ObjectForScripting; ClassInterfaceType.None stops COM from generating a class interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Scripting
    {
        private readonly Logic _logic;
        private readonly Dashboard _dashboard;
        private readonly WebBrowser _webBrowser;
        #region WinApi
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong);

        /// <summary>
        /// Standard Win32 values: -8 and -20 are the GetWindowLong/SetWindowLong indexes for the
        /// owner window and the extended style, and 0x80 is the tool-window extended style.
        /// </summary>
        private int GWL_HWNDPARENT = (-8);
        private int GWL_EXSTYLE = (-20);
        private uint WS_OVERLAPPED = 0x00000000;
        private uint WS_EX_TOOLWINDOW = 0x00000080;
        #endregion

        public Scripting(Logic logic, WebBrowser webBrowser, Dashboard dashboard)
        {
            _logic = logic;
            _webBrowser = webBrowser;
            _dashboard = dashboard;
        }

        public void RefreshDashboard() => _dashboard.NavigateToDashboard();
        public void CloseWindow() => _dashboard.Close();
        /// <summary>
        /// Awaiting here lets any exception that escapes Logic surface in this task rather than be
        /// dropped.
        /// </summary>
        public async Task OpenAccountSummary(string prms, string bankName) => await _logic.OpenAccountSummaryAsync(prms, bankName);
        public void OpenWebBrowser(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;

            // UseShellExecute hands the URI to the shell, which opens it in the user's default
            // browser.
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                FileName = uri.AbsoluteUri,
                UseShellExecute = true
            });
        }
        /// <summary>
        /// Sets the dashboard's hasOpened flag when script reports that the notification has been
        /// shown.
        /// </summary>
        public void NotificationHasOpened() => _dashboard.hasOpened = true;
        public async Task Ongorulen(string dateRange)
        {
            // Must resume on the UI thread (ConfigureAwait(true)) because the WebBrowser document
            // can only be scripted from the thread that owns the control.
            string str = await _logic.GetApproximateDataAsync(dateRange).ConfigureAwait(true);
            _webBrowser.Document.InvokeScript("OngorulenResponse", new string[] { str });
        }

        /// <summary>
        /// Fills in a lookup definition for the setting named by windowName, opens the lookup
        /// dialog, and sends any picked value back to the page together with windowName so script
        /// knows which field to fill.
        /// </summary>
        public void OpenDorlevelWindow(string windowName)
        {
            NetsisNetLookUp dorlevelNetLookUp = new NetsisNetLookUp();
            // Overwritten by the lookup result below; the initial value is never sent.
            string returnValue = string.Empty;

            // Each case adds the columns to show (field name plus caption), the dialog caption,
            // the view to query and ReturnIndex; a name that matches no case leaves the definition
            // empty but still opens the lookup.
            switch (windowName)
            {
                case "ReceiptSerialNo":
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Seri Kodu",
                        FieldName = "SERI_NO",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Aciklama",
                        FieldName = "ACIKLAMA",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpCation = "Seri No Rehber";
                    dorlevelNetLookUp.ReturnIndex = 1;
                    dorlevelNetLookUp.ViewName = "DEKSERI";
                    break;
                case "AccountingCode":
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Hesap Kodu",
                        FieldName = "HESAP_KODU",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Hesap Adı",
                        FieldName = "HS_ADI",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Tipi",
                        FieldName = "AGM",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpCation = "Muhasebe Rehber";
                    // Only this case and ProjectCode add a WhereClause to narrow the rows listed;
                    // the other cases list the view unfiltered.
                    dorlevelNetLookUp.WhereClause = "AGM='M'";
                    dorlevelNetLookUp.ReturnIndex = 1;
                    dorlevelNetLookUp.ViewName = "MUPLAN";
                    break;
                case "AccountingReferenceCode":
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Muhasebe Ref. Kodu",
                        FieldName = "GRUP_KOD",
                        FieldType = 1
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Isim",
                        FieldName = "GRUP_ISIM ",
                        FieldType = 1
                    });
                    dorlevelNetLookUp.LookUpCation = "Muhasebe Referans Kodlari";
                    dorlevelNetLookUp.ReturnIndex = 1;
                    dorlevelNetLookUp.ViewName = "MUHAREF";
                    break;
                case "PlasiyerCode":
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Plasiyer Kodu",
                        FieldName = "PLASIYER_KODU",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Aciklama",
                        FieldName = "PLASIYER_ACIKLAMA",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Grup Kodu",
                        FieldName = "GRUPKODU",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpCation = "Plasiyer Rehberi";
                    dorlevelNetLookUp.ReturnIndex = 1;
                    dorlevelNetLookUp.ViewName = "CARIPLASIYER";
                    break;
                case "ProjectCode":
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Proje Kodu",
                        FieldName = "PROJE_KODU",
                        FieldType = 1
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Aciklama",
                        FieldName = "PROJE_ACIKLAMA",
                        FieldType = 1
                    });
                    dorlevelNetLookUp.LookUpCation = "Proje Kodlari";
                    dorlevelNetLookUp.WhereClause = "TUR='M'";
                    dorlevelNetLookUp.ReturnIndex = 1;
                    dorlevelNetLookUp.ViewName = "PROJE";
                    break;
                case "CreditCardNo":
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Kart Kodu",
                        FieldName = "KRTKODU",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Aciklama",
                        FieldName = "ACIKLAMA",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpFields.Add(new NetsisLookUpFields
                    {
                        FieldCaption = "Banka Kodu",
                        FieldName = "NETBANKAKODU",
                        FieldType = 0
                    });
                    dorlevelNetLookUp.LookUpCation = "Kredi Karti Rehber";
                    dorlevelNetLookUp.ReturnIndex = 1;
                    dorlevelNetLookUp.ViewName = "KRTMAS";
                    break;
            }
            // OpenLookUp returns a JSON string whose result_Data property is read dynamically; a
            // missing property gives null, and malformed JSON makes JObject.Parse throw out of
            // this method.
            returnValue = ((dynamic)JObject.Parse(LogoApp.AppHelper.Instance().OpenLookUp(dorlevelNetLookUp))).result_Data;

            // An empty or null result, as when nothing was picked or the property is absent, sends
            // nothing to the page.
            if (!String.IsNullOrEmpty(returnValue))
                _webBrowser.Document.InvokeScript("SettingsResponse", new[] { windowName, returnValue });
        }
    }
}
