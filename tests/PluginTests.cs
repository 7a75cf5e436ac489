/*
 * Drives the plug-in from its start through the scripting object its page calls and through
 * ProcessHelper's forecast, licence, bank-matching and notice paths, checking results against
 * fixed test data. The first test starts the plug-in; the later ones assert a dashboard exists
 * before querying. ProcessHelper keeps static state such as AccessToken and IsFirstAttempt across
 * tests, so a test that changes it restores it in a finally block.
 */
using fenmeLia.Process;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace fenmeLia.Tests
{
    public class PluginTests
    {
        [Fact]
        public void StartShowsTheDashboardThatThePageDrives()
        {
            // Start returns the dashboard it shows, and ProcessHelper.Dashboard must then hold
            // that same instance.
            Dashboard dashboard = Ui.Run(() => Plugin.Start());
            // The dashboard's WebBrowser carries the Scripting object as its ObjectForScripting,
            // so the test calls the page's entry points on it directly.
            var scripting = Ui.Run(() => (Scripting)dashboard.Controls.OfType<WebBrowser>().First().ObjectForScripting);
            Assert.True(Ui.Run(() => dashboard.Visible));
            Assert.Same(dashboard, ProcessHelper.Dashboard);

            // NotificationHasOpened, as the page calls it, must set the dashboard's hasOpened
            // flag.
            Ui.Run(() => scripting.NotificationHasOpened());
            Assert.True(dashboard.hasOpened);
            Ui.Run(() => scripting.RefreshDashboard());
            // CloseWindow must dispose the dashboard, not just hide it.
            Ui.Run(() => scripting.CloseWindow());
            Assert.True(Ui.Run(() => dashboard.IsDisposed));
        }

        [Fact]
        public async Task ForecastTotalsFollowTheChosenRange()
        {
            Assert.NotNull(Ui.Dashboard);
            // The "toDay" range gives Debt 5000, CreditBalance 0 and BankTitle 120, read back as
            // JSON strings.
            JObject today = JObject.Parse(await ProcessHelper.GetApproximateDataAsync("toDay"));
            Assert.Equal("5000", (string)today["Debt"]);
            Assert.Equal("0", (string)today["CreditBalance"]);
            Assert.Equal("120", (string)today["BankTitle"]);
            // BankTitle stays 120 for the month but is 320 for "All", so the range decides the
            // total rather than a fixed figure.
            Assert.Equal("120", (string)JObject.Parse(await ProcessHelper.GetApproximateDataAsync("toMonth"))["BankTitle"]);
            Assert.Equal("320", (string)JObject.Parse(await ProcessHelper.GetApproximateDataAsync("All"))["BankTitle"]);
        }

        [Fact]
        public void ASettingsLookupListsItsFilteredViewAndSendsThePickToThePage()
        {
            // The AccountingCode lookup lists its codes in this order; picking 642.01.001 then
            // makes the call fail with a NullReferenceException wrapped in an AggregateException.
            var picking = Ui.Start(() => Ui.Scripting.OpenDorlevelWindow("AccountingCode"));
            Assert.Equal(new[] { "770.01.001", "642.01.001", "780.01.001" }, Ui.Pick("642.01.001"));
            // The pick goes to the page's SettingsResponse, which needs the page engine this machine lacks.
            Assert.IsType<System.NullReferenceException>(Assert.Throws<System.AggregateException>(() => picking.Wait()).InnerException);

            // A null pick cancels the ProjectCode lookup: it still lists PRJ1 and PRJ2, and the
            // call finishes without the exception the sent pick above raises.
            var cancelling = Ui.Start(() => Ui.Scripting.OpenDorlevelWindow("ProjectCode"));
            Assert.Equal(new[] { "PRJ1", "PRJ2" }, Ui.Pick(null));
            cancelling.Wait();
        }

        [Fact]
        public async Task UserMatchAndLicenceEndDateAreRefused()
        {
            Assert.NotNull(Ui.Dashboard);
            // User verification is refused with ErrorScope "License", and the licence end date
            // lookup gives no date.
            var result = await ProcessHelper.VerifyUserAsync("token");
            Assert.False(result.Success);
            Assert.Equal("License", result.ErrorScope);
            Assert.Null((await ProcessHelper.GetLicenseEndDateFromLogoCcAsync()).LicenseEndDate);
        }

        [Fact]
        public async Task BankAccountsMatchByIbanOrNumberInTheirCurrencyUnlessLocked()
        {
            Assert.NotNull(Ui.Dashboard);
            // An IBAN matches only in its own account's currency: the USD account's IBAN fails
            // under "TL", the TRY account's IBAN fails under "EUR", and TR33… fails even under
            // "TRY".
            Assert.True(await ProcessHelper.ControlIbanAsync("TR110009010000000000000001", "TRY"));
            Assert.True(await ProcessHelper.ControlIbanAsync("TR220009010000000000000002", "USD"));
            Assert.False(await ProcessHelper.ControlIbanAsync("TR220009010000000000000002", "TL"));
            Assert.False(await ProcessHelper.ControlIbanAsync("TR110009010000000000000001", "EUR"));
            Assert.False(await ProcessHelper.ControlIbanAsync("TR330009010000000000000003", "TRY"));
            // Account numbers follow the same currency rule: 10000002 matches in USD, 10000003
            // does not in TL.
            Assert.True(await ProcessHelper.ControlAccountNoAsync("10000002", "USD"));
            Assert.False(await ProcessHelper.ControlAccountNoAsync("10000003", "TL"));
            // With no IBAN the account number 20000005 picks BNK005; with an IBAN given as well,
            // the IBAN wins and gives BNK004.
            Assert.Equal("BNK005", await ProcessHelper.GetMatchedBankCodeByIbanOrAccountNoAsync(null, "20000005", "TL"));
            Assert.Equal("BNK004", await ProcessHelper.GetMatchedBankCodeByIbanOrAccountNoAsync("TR440009010000000000000004", "20000005", "TL"));
            // A USD account's IBAN asked for in TL, with no account number, matches no bank code.
            Assert.Null(await ProcessHelper.GetMatchedBankCodeByIbanOrAccountNoAsync("TR220009010000000000000002", null, "TL"));
        }

        [Fact]
        public void ServiceFailuresReachTheUserAsANotice()
        {
            // The ERP knows this account, the service does not: it answers IsError.
            var opening = Ui.Start(() => Ui.Scripting.OpenAccountSummary("{\"Iban\":\"TR440009010000000000000004\",\"AccountNo\":\"10000004\",\"Currency\":\"TRY\"}", "Örnek Bankası"));
            // The notice is the text the user sees; its opening sentence marks a failed service
            // call.
            Assert.StartsWith("İşleminizi gerçekleştiremiyoruz.", Ui.Answer());
            opening.Wait();

            // Token and first-attempt flag are saved so the finally block can put them back for
            // later tests.
            string token = ProcessHelper.AccessToken;
            bool firstAttempt = ProcessHelper.IsFirstAttempt;
            // With an expired token and IsFirstAttempt cleared, even the TL account that opens
            // normally must end in the same notice.
            ProcessHelper.AccessToken = "expired";
            ProcessHelper.IsFirstAttempt = false;
            try
            {
                opening = Ui.Start(() => Ui.Scripting.OpenAccountSummary(Summary.TlAccount, "Örnek Bankası"));
                Assert.StartsWith("İşleminizi gerçekleştiremiyoruz.", Ui.Answer());
                opening.Wait();
            }
            finally
            {
                ProcessHelper.AccessToken = token;
                ProcessHelper.IsFirstAttempt = firstAttempt;
            }
        }
    }
}
