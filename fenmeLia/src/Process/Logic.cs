/*
 * Checks that a bank account chosen in the UI exists in the locally defined bank accounts, then
 * loads its transactions and shows them in a modal AccountSummary form. OpenAccountSummaryAsync
 * builds an AccountInformation and a request from the raw parameters, runs both lookups through
 * ProcessHelper, and shows a notification and stops if neither matches. The AccountSummary field
 * holds the last form, and a new one is created only while that field is null or disposed.
 * GetApproximateDataAsync is a plain pass-through to ProcessHelper.
 */
using fenmeLia.LogoApp.Models;
using eLogoBanking.Common.Models;
using eLogoBanking.Common.Models.Enums;
using System;
using System.Threading.Tasks;

namespace fenmeLia.Process
{
    public class Logic
    {
        /// <summary>
        /// Null until the first successful open; read at the disposal check so that a live form
        /// blocks opening another one.
        /// </summary>
        public AccountSummary AccountSummary = null;


        internal async Task OpenAccountSummaryAsync(string prms, string bankName)
        {
            ProcessHelper.Log.Write("Method çağrıldı.", LogStatus.Success, nameof(OpenAccountSummaryAsync));

            AccountInformation accountInfo = new AccountInformation(prms, bankName);
            BankAccountTransactionRequest accountTransactionRequest = new BankAccountTransactionRequest(accountInformation: accountInfo);

            // Both awaits resume on the captured UI context by default, which the form and
            // notification code below need.
            bool accountNoResult = await ProcessHelper.ControlAccountNoAsync(accountInfo.AccountNo, accountInfo.Currency);
            bool ibanResult = await ProcessHelper.ControlIbanAsync(accountInfo.Iban, accountInfo.Currency);

            // True only when both checks failed; if either the account number or the IBAN matches,
            // the method goes on.
            if (ibanResult == accountNoResult && ibanResult == false)
            {
                ProcessHelper.NotificationScreen.ShowScreen("Seçmiş olduğunuz hesaba ait IBAN veya Hesap Numarası tanımı ERP banka hesapları arasında bulunamamıştır. Banka hesap kartlarını kontrolü sonrasında işleminize devam edebilirsiniz.",
                                                            System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            // A null field gives true through the ?? fallback, so the first call always builds a
            // form; a non-disposed existing form makes the call return without doing anything.
            if (AccountSummary?.IsDisposed ?? true)
            {
                try
                {
                    ProcessHelper.LoadingScreen.ShowScreen(false);
                    // ConfigureAwait(true) keeps the continuation on the UI thread, where the form
                    // has to be created; a null response is turned into an exception so the catch
                    // below reports it the same way as a failed call.
                    BankAccountTransactionResponse bankAccountTransactionResponse = await ProcessHelper.GetBankAccountTransactionsAsync(accountTransactionRequest).ConfigureAwait(true)
                                                                    ?? throw new ArgumentNullException();

                    AccountSummary = new AccountSummary(accountTransactionRequest, bankAccountTransactionResponse, accountInfo);       //Hareketler
                    // ShowDialog blocks until the user closes the form, so BringToFront runs only
                    // after that.
                    AccountSummary.ShowDialog();
                    AccountSummary.BringToFront();
                }
                catch (Exception ex)
                {
                    // The loading screen shown before the fetch is hidden here on the failure path
                    // before the error message appears.
                    ProcessHelper.LoadingScreen.HideScreen();
                    ProcessHelper.NotificationScreen.ShowScreen("İşleminizi gerçekleştiremiyoruz. Lütfen daha sonra tekrar deneyiniz. ", System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxButtons.OK);
                    AccountSummary?.Dispose();
                    ProcessHelper.Log.Write("Exception: " + ex.Message, LogStatus.Warning, nameof(OpenAccountSummaryAsync));
                }
            }            
        }

        /// <summary>
        /// ConfigureAwait(false) lets this wrapper finish off the UI thread; callers that touch
        /// controls afterwards must resume on their own context.
        /// </summary>
        internal async Task<string> GetApproximateDataAsync(string dateRange)
            => await ProcessHelper.GetApproximateDataAsync(dateRange).ConfigureAwait(false);
    }
}
