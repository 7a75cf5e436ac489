/*
 * Saves bank statement rows from an account summary window into the ERP and checks what each save
 * writes: transfer and virement logs, receipt lines, cheque and note slips, currency conversion,
 * picked counter accounts and failure handling. Each test opens a Summary, acts on rows by their
 * unique id, and reads results back through ProcessHelper or SQL on the ERP tables. Tests that
 * change shared rows, or the host's trusted key, undo the change in a finally block so later tests
 * see the original data.
 */
using eLogoBanking.Common.Models.Enums;
using fenmeLia.Process;
using Host;
using NAF.Plugin;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace fenmeLia.Tests
{
    public class SaveTests
    {
        /// <summary>
        /// Six row ids saved together by the first test, one of each slip kind the assertions
        /// check: tl-02 transfer, tl-05 virement, tl-07 and tl-13 receipts, tl-09 cheque and tl-12
        /// note.
        /// </summary>
        private static readonly string[] SlipKinds = { "tl-02", "tl-05", "tl-07", "tl-13", "tl-09", "tl-12" };

        [Fact]
        public async Task SavingRegisterableRowsCreatesTheirErpSlipsAndShowsTheirNumbers()
        {
            using (var summary = Summary.Open())
            {
                // This opening sentence is the closing message of a save where every selected row
                // succeeded.
                Assert.StartsWith("Hesap ekstresi kayıtlarına ait fiş oluşturma süreci tamamlandı.", summary.Save(SlipKinds));
                foreach (string id in SlipKinds)
                {
                    Assert.Equal("Kaydedildi", summary.Data(id).Status);
                    Assert.Equal("Aktarım Yapıldı", summary.Data(id).TransactionResult);
                }

                // The transfer log is found by the row's ErpFicheNo: IslemTipi 0, counter account
                // 320.01.001 and amount 3200.
                var transfer = ProcessHelper.GetBankaLogTra(summary.Data("tl-02").ErpFicheNo);
                Assert.Equal(0, transfer.IslemTipi);
                Assert.Equal("320.01.001", transfer.KarsiHesKod);
                Assert.Equal(3200, transfer.Tutar);
                // The virement is logged with IslemTipi 2 and the other bank's code BNK004 as its
                // counter account.
                var virement = ProcessHelper.GetBankaLogTra(summary.Data("tl-05").ErpFicheNo);
                Assert.Equal(2, virement.IslemTipi);
                Assert.Equal("BNK004", virement.KarsiHesKod);

                var bank = ProcessHelper.GetDekoTra(summary.Data("tl-07").ErpFicheNo);
                // A receipt holds the bank line (B, BNK001) before the accounting line (M,
                // 770.01.001), and its slip number starts with "BD".
                Assert.Equal(new[] { "B:BNK001", "M:770.01.001" }, bank.Select(l => l.CM + ":" + l.Kod));
                Assert.StartsWith("BD", summary.Data("tl-07").ErpFicheNo);
                // The card row's receipt carries the card code and name in the first line's
                // ACIKLAMA2.
                Assert.Equal("KK001 Şirket kartı", ProcessHelper.GetDekoTra(summary.Data("tl-13").ErpFicheNo)[0].ACIKLAMA2);

                // Cheque and note rows keep their own unique id as ErpFicheNo; the cheque row
                // shows both customer codes joined by ';'.
                Assert.Equal("tl-09", summary.Data("tl-09").ErpFicheNo);
                Assert.Equal("BNK001", summary.Data("tl-09").ErpBankCode);
                Assert.Equal("120.01.001;120.01.002", summary.Data("tl-09").ErpCustomerCode);
                Assert.Equal("tl-12", summary.Data("tl-12").ErpFicheNo);
                Assert.Equal("320.01.001", summary.Data("tl-12").ErpCustomerCode);
            }

            // A cheque or note slip is found only in its own direction.
            Assert.Equal("tl-09", await ProcessHelper.GetFicheNoByUniqueIdAsync("tl-09", TransactionVoucherType.CekFisi, "Alacak"));
            // The cheque slip is found under "Alacak" but not "Debit", and the note slip under "B"
            // but not "Credit"; a miss gives an empty string, not null.
            Assert.Equal("", await ProcessHelper.GetFicheNoByUniqueIdAsync("tl-09", TransactionVoucherType.CekFisi, "Debit"));
            Assert.Equal("tl-12", await ProcessHelper.GetFicheNoByUniqueIdAsync("tl-12", TransactionVoucherType.SenetFisi, "B"));
            Assert.Equal("", await ProcessHelper.GetFicheNoByUniqueIdAsync("tl-12", TransactionVoucherType.SenetFisi, "Credit"));

            // Reopening the window reloads the rows, so these values prove the save was stored,
            // not just shown in the grid.
            using (var summary = Summary.Open())
            {
                Assert.Equal("Kaydedildi", summary.Data("tl-02").Status);
                Assert.Equal("320.01.001", summary.Data("tl-02").ErpCustomerCode);
                Assert.Equal("770.01.001", summary.Data("tl-07").AccountingCode);
                // The cheque row's two ERP cheque numbers come back joined by ';', matching its
                // two customer codes.
                Assert.Equal("MC0001;MC0002", summary.Data("tl-09").ErpCheckBillNo);
            }
        }

        [Fact]
        public void ASavedSlipOpensInTheErpForViewingOrChanging()
        {
            using (var summary = Summary.Open())
            {
                // One row is saved first so it has a slip number; focusing it and sending F9 to
                // AccountSummary_KeyUp opens the context menu.
                summary.Save("tl-03");
                string ficheNo = summary.Data("tl-03").ErpFicheNo;
                summary.Focus("tl-03");
                Ui.Call(summary.Form, "AccountSummary_KeyUp", summary.Form, new KeyEventArgs(Keys.F9));
                var menu = Ui.Field<ContextMenuStrip>(summary.Form, "contextMenuStrip1");
                Assert.True(Ui.Run(() => menu.Visible));

                var view = Ui.Field<ToolStripMenuItem>(summary.Form, "ficInceleToolStripMenuItem");
                // Viewing and changing open the same ERP form, 37/14, in Show and Update modes,
                // with the bank code BNK001 and the slip number as parameters.
                Assert.Equal("ERP formu 37/14 (Show) açıldı. Parametreler: 0, BNK001, " + ficheNo, ErpForm(() => view.PerformClick()));
                var change = Ui.Field<ToolStripMenuItem>(summary.Form, "fisDegistirToolStripMenuItem");
                Assert.Equal("ERP formu 37/14 (Update) açıldı. Parametreler: 0, BNK001, " + ficheNo, ErpForm(() => change.PerformClick()));
            }
        }

        [Fact]
        public void ForeignCurrencySlipsConvertAtTheServicesRateOfTheirDay()
        {
            // The USD account's two rows are booked on different days, so their rates differ.
            using (var summary = Summary.Open(Summary.UsdAccount))
            {
                summary.Save("usd-01", "usd-02");
                string dekont = summary.Data("usd-01").ErpFicheNo;
                // The usd-01 receipt has two lines of 100 in currency type 2, each worth 3430 in
                // local money, a rate of 34.30.
                Assert.Equal(2, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM TBLDEKOTRA WHERE FISNO=@no AND DOVTUT=100 AND DOVTIP=2", "no", dekont)));
                Assert.Equal(3430, Convert.ToDouble(Ui.Scalar("SELECT MAX(TUTAR) FROM TBLDEKOTRA WHERE FISNO=@no", "no", dekont)), 6);
                Assert.Equal(3430, Convert.ToDouble(Ui.Scalar("SELECT MIN(TUTAR) FROM TBLDEKOTRA WHERE FISNO=@no", "no", dekont)), 6);

                string transfer = summary.Data("usd-02").ErpFicheNo;
                // The usd-02 transfer of 250 USD is booked at 8562.5 local, a rate of 34.25, with
                // 250 on both the own and the counter currency side.
                Assert.Equal(8562.5, Convert.ToDouble(Ui.Scalar("SELECT TUTAR FROM TBLBNKLOGTRA WHERE REFERANSNO=@no", "no", transfer)), 6);
                Assert.Equal(250, Convert.ToDouble(Ui.Scalar("SELECT DOVIZTUTAR FROM TBLBNKLOGTRA WHERE REFERANSNO=@no", "no", transfer)));
                Assert.Equal(250, Convert.ToDouble(Ui.Scalar("SELECT KARSIDOVIZTUTAR FROM TBLBNKLOGTRA WHERE REFERANSNO=@no", "no", transfer)));
            }

            // Local money to another bank's USD account: its USD amount at that day's USD rate; the
            // card of an account in another currency keeps its IBAN.
            using (var summary = Summary.Open())
            {
                // Choosing BNK006 through the bank-code lookup sends the 1000 local row to a USD
                // account, so its counter amount is 1000 / 34.25, about 29.197.
                summary.Pick("tl-18", "GetErpBankCodeRepoItemButtonEdit_ButtonClick", "BNK006");
                summary.Save("tl-18");
                string transfer = summary.Data("tl-18").ErpFicheNo;
                Assert.Equal(1000 / 34.25, Convert.ToDouble(Ui.Scalar("SELECT KARSIDOVIZTUTAR FROM TBLBNKLOGTRA WHERE REFERANSNO=@no", "no", transfer)), 6);
                Assert.Equal("TR660009020000000000000006", Ui.Scalar("SELECT IBANNO FROM TBLBNKHESSABIT WHERE NETHESKODU='BNK006'"));
            }
        }

        [Fact]
        public void ManuallyPickedCounterAccountsTakeTheRowsBankDetailsOnSave()
        {
            // The finally block removes the card bank line and restores BNK006's IBAN that these
            // saves change.
            try
            {
                using (var summary = Summary.Open())
                {
                    // Picking 120.01.002 and saving adds a bank line to that customer with the
                    // row's IBAN, bank code 0903 and branch 00101.
                    summary.Pick("tl-01", "GetErpCustomerCodeRepoItemButtonEdit_ButtonClick", "120.01.002");
                    summary.Save("tl-01");
                    Assert.Equal("120.01.002", ProcessHelper.GetBankaLogTra(summary.Data("tl-01").ErpFicheNo).KarsiHesKod);
                    Assert.Equal(1, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM TBLCABNKSABIT WHERE CARIKODU='120.01.002' AND IBANNO='TR770009030000000000000007' AND BANKAKODU='0903' AND SUBEKODU='00101'")));
                }

                using (var summary = Summary.Open(Summary.UsdAccount))
                {
                    // The USD row's bank lookup lists only BNK005 and BNK006; saving to BNK006
                    // logs IslemTipi 1.
                    Assert.Equal(new[] { "BNK005", "BNK006" }, summary.Pick("usd-03", "GetErpBankCodeRepoItemButtonEdit_ButtonClick", "BNK006"));
                    summary.Save("usd-03");
                    Assert.Equal(1, ProcessHelper.GetBankaLogTra(summary.Data("usd-03").ErpFicheNo).IslemTipi);
                    // Here row and BNK006 share USD, so BNK006 takes the row's IBAN, unlike the
                    // other-currency case that keeps TR66….
                    Assert.Equal("TR770009030000000000000007", Ui.Scalar("SELECT IBANNO FROM TBLBNKHESSABIT WHERE NETHESKODU='BNK006'"));
                }
            }
            finally
            {
                Ui.Scalar("DELETE FROM TBLCABNKSABIT WHERE CARIKODU='120.01.002'");
                Ui.Scalar("UPDATE TBLBNKHESSABIT SET IBANNO='TR660009020000000000000006' WHERE NETHESKODU='BNK006'");
            }
        }

        [Fact]
        public void ARowThatFailsLeavesNoOneSidedLineAndDoesNotHoldBackTheNextRow()
        {
            try
            {
                using (var summary = Summary.Open())
                {
                    Ui.Run(() =>
                    {
                        // An accounting code outside the chart: the bank line is added, the accounting line refused.
                        summary.Data("tl-08").AccountingCode = "999.99.999";
                        // tl-04 is made savable so the test can show that a row saved after the
                        // failing tl-08 still succeeds.
                        summary.Data("tl-04").ErpCustomerCode = "120.01.001";
                        summary.Data("tl-04").Status = "Kaydedilebilir";
                    });
                    // One failed row turns the closing message into the failure text.
                    Assert.StartsWith("Hesap ekstresi kayıtlarına ait fiş oluşturulamadı.", summary.Save("tl-08", "tl-04"));
                    Assert.Equal("Dekont Oluşturma Hatası", summary.Data("tl-08").TransactionResult);
                    // Neither the receipt nor the bank movement table keeps a MEVDUAT FAIZI line,
                    // so the bank line added before the refusal is not left on its own.
                    Assert.Equal(0, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM TBLDEKOTRA WHERE ACIKLAMA1='MEVDUAT FAIZI'")));
                    Assert.Equal(0, Convert.ToInt32(Ui.Scalar("SELECT COUNT(*) FROM TBLBNKHESTRA WHERE ACIKLAMA='MEVDUAT FAIZI'")));

                    // tl-04, saved after the failure, still gets its slip with counter account
                    // 120.01.001.
                    Assert.Equal("Kaydedildi", summary.Data("tl-04").Status);
                    Assert.Equal("Aktarım Yapıldı", summary.Data("tl-04").TransactionResult);
                    Assert.Equal("120.01.001", ProcessHelper.GetBankaLogTra(summary.Data("tl-04").ErpFicheNo).KarsiHesKod);
                }
            }
            finally
            {
                // The tl-04 bank movement is removed by the unique id it stores in YEDEK15 so it
                // does not stay for other tests.
                Ui.Scalar("DELETE FROM TBLBNKHESTRA WHERE YEDEK15='tl-04'");
            }
        }

        [Fact]
        public void ASlipWhoseCompanyLoginFailsShowsTheLoginError()
        {
            using (var summary = Summary.Open())
            {
                summary.Pick("tl-04", "GetErpCustomerCodeRepoItemButtonEdit_ButtonClick", "120.01.002");
                // The host hands out no trusted key, so the company login refuses.
                var trustedKey = typeof(HostServices).GetField("_trustedKey", BindingFlags.NonPublic | BindingFlags.Instance);
                object key = trustedKey.GetValue(PluginHost.Services);
                trustedKey.SetValue(PluginHost.Services, string.Empty);
                try
                {
                    Assert.StartsWith("Hesap ekstresi kayıtlarına ait fiş oluşturulamadı.", summary.Save("tl-04"));
                }
                finally
                {
                    trustedKey.SetValue(PluginHost.Services, key);
                }
                // The login error reaches the row's TransactionResult, and the row stays
                // "Kaydedilebilir" so it can be saved again.
                Assert.Equal("Güvenilir anahtar verilmedi.", summary.Data("tl-04").TransactionResult);
                Assert.Equal("Kaydedilebilir", summary.Data("tl-04").Status);
            }
        }

        /// <summary>
        /// Opens an ERP form through the plug-in; gives back what the host was asked to open.
        /// </summary>
        private static string ErpForm(Action click)
        {
            Ui.Start(click);
            // The ERP form is recognised by its "ERP Formu" title.
            Form form = Ui.WaitFor<Form>(f => f.Text == "ERP Formu");
            return Ui.Run(() =>
            {
                // The request text is read from the form's "request" control before the form is
                // closed.
                string request = form.Controls.Find("request", true)[0].Text;
                form.Close();
                return request;
            });
        }
    }
}
