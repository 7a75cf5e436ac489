/*
 * Tests of the account summary form: each opens it through Summary, finds rows by unique ids such
 * as "tl-04", and passes the names of the form's handlers, such as "SaveButton_Click", to Ui.Call
 * or Ui.Start. Where a handler brings up a dialog, the dialog comes from Ui.WaitFor and is
 * accepted inside Ui.Run before the handler's task is waited on. The assertions track each row's
 * status text against the codes its voucher type needs: "Kaydedilebilir" for registerable,
 * "Kaydedilemez" for not registerable and "Kaydedildi" for registered.
 */
using ClosedXML.Excel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using eLogoBanking.Common.Models;
using fenmeLia.Process;
using PdfSharp.Pdf.IO;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace fenmeLia.Tests
{
    public class AccountSummaryTests
    {
        [Fact]
        public void OpeningAnAccountListsItsRowsWithCodesStatusAndSlipDefaults()
        {
            // On the first load tl-17 already carries a customer code, slip type and registerable
            // status, tl-08 an accounting code and dekont series, and tl-04 too little to
            // register; tl-15 only comes with the 180-day fetch further down.
            using (var summary = Summary.Open())
            {
                var customer = summary.Data("tl-17");
                Assert.Equal("120.01.001", customer.ErpCustomerCode);
                Assert.Equal("A", customer.DebitOrCredit);
                Assert.Equal("Havale/EFT Fişi", customer.FicheType);
                Assert.Equal("P01", customer.PlasiyerCode);
                Assert.Equal("Kaydedilebilir", customer.Status);

                var bank = summary.Data("tl-08");
                Assert.Equal("770.01.001", bank.AccountingCode);
                Assert.Equal("BD", bank.DekontSeriNo);
                Assert.Equal("MS0001", summary.Data("tl-11").ErpCheckBillNo);
                Assert.Equal("Kaydedilemez", summary.Data("tl-04").Status);
                Assert.False(summary.Has("tl-15"));
            }
        }

        [Fact]
        public void AnAccountTheErpDoesNotKnowIsRefusedWithANotice()
        {
            // The IBAN and account number match no account the ERP holds, so the text from
            // Ui.Answer must be the refusal notice; the opening task is waited on after that.
            var opening = Ui.Start(() => Ui.Scripting.OpenAccountSummary("{\"Iban\":\"TR990009990000000000000099\",\"AccountNo\":\"99999999\",\"Currency\":\"TRY\"}", "Başka Banka"));
            Assert.StartsWith("Seçmiş olduğunuz hesaba ait IBAN veya Hesap Numarası", Ui.Answer());
            opening.Wait();
        }

        [Fact]
        public void FetchingADateRangeOfUpTo180DaysReloadsTheRows()
        {
            using (var summary = Summary.Open())
            {
                Fetch(summary, DateTime.Today.AddDays(-180), DateTime.Today);
                // The rows may arrive after the click handler returns, so tl-15 is polled for up
                // to 300 × 100 ms, about 30 seconds; tl-16 must still be missing.
                for (int i = 0; i < 300 && !summary.Has("tl-15"); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.True(summary.Has("tl-15"));
                Assert.False(summary.Has("tl-16"));
            }
        }

        [Fact]
        public void ADateRangeNeedsBothDatesInOrderAndAtMost180Days()
        {
            using (var summary = Summary.Open())
            {
                int rows = Ui.Run(() => summary.View.DataRowCount);
                // Each range breaks one rule: no end date, an end 70 days before the start, or 181
                // days, one more than the 180 the previous test fetches.
                foreach (var (start, end) in new (DateTime?, DateTime?)[]
                {
                    (DateTime.Today.AddDays(-70), null),
                    (DateTime.Today, DateTime.Today.AddDays(-70)),
                    (DateTime.Today.AddDays(-181), DateTime.Today)
                })
                {
                    Fetch(summary, start, end);
                    // A refused range must neither show the loading screen (its "_form", with null
                    // counted as hidden) nor change the row count taken before the loop.
                    Assert.False(Ui.Run(() => Ui.Field<Form>(ProcessHelper.LoadingScreen, "_form")?.Visible ?? false));
                    Assert.Equal(rows, Ui.Run(() => summary.View.DataRowCount));
                }
            }
        }

        [Fact]
        public void ChangingTheSlipTypeOfSelectedRowsAppliesTheNewTypesSettings()
        {
            using (var summary = Summary.Open())
            {
                // As "Banka İşlem Fişi", tl-04 gets voucher type 3 with that type's accounting
                // code and series, and an accounting code is what type 3 needs to be registerable.
                ChangeType(summary, "ChangeSlipTypeButton_Click", "Banka İşlem Fişi", "tl-04");
                var row = summary.Data("tl-04");
                Assert.Equal(3, row.VoucherType);
                Assert.Equal("770.01.001", row.AccountingCode);
                Assert.Equal("BD", row.DekontSeriNo);
                Assert.Equal("Kaydedilebilir", row.Status);
            }
        }

        [Fact]
        public void SlipTypeChangesMatchCounterAccountsAndLeaveCreditRowsOutOfCreditCards()
        {
            using (var summary = Summary.Open())
            {
                // A null slip type accepts the dialog as it opens; tl-04 becomes type 2 but stays
                // unregisterable, since type 2 needs a bank code (see Status(2, customer: "C")
                // below).
                ChangeType(summary, "VirementSlipMenuItem_Click", null, "tl-04", "tl-06");
                Assert.Equal("Kaydedilemez", summary.Data("tl-04").Status);
                Assert.Equal(2, summary.Data("tl-04").VoucherType);

                // Selected together, tl-04 turns into a credit card slip, type 6 with card KK001,
                // while tl-08 keeps type 3.
                ChangeType(summary, "CreditCardSlipMenuItem_Click", null, "tl-04", "tl-08");
                Assert.Equal(6, summary.Data("tl-04").VoucherType);
                Assert.Equal("KK001", summary.Data("tl-04").ErpCreditCardNo);
                Assert.Equal(3, summary.Data("tl-08").VoucherType);
            }
        }

        [Fact]
        public void CodesArePickedThroughLookupsAndCleared()
        {
            using (var summary = Summary.Open())
            {
                // Pick's result must equal these codes in this order; a picked customer code is
                // flagged manual and makes tl-04 registerable, and Delete empties it and blocks
                // the row again.
                Assert.Equal(new[] { "120.01.001", "120.01.002", "320.01.001" }, summary.Pick("tl-04", "GetErpCustomerCodeRepoItemButtonEdit_ButtonClick", "120.01.002"));
                Assert.Equal("120.01.002", summary.Data("tl-04").ErpCustomerCode);
                Assert.True(summary.Data("tl-04").CustomerCodeManual);
                Assert.Equal("Kaydedilebilir", summary.Data("tl-04").Status);
                summary.Press("GetErpCustomerCodeRepoItemButtonEdit_ButtonClick", ButtonPredefines.Delete).Wait();
                Assert.Equal("", summary.Data("tl-04").ErpCustomerCode);
                Assert.Equal("Kaydedilemez", summary.Data("tl-04").Status);

                Assert.Equal(new[] { "BNK002", "BNK004" }, summary.Pick("tl-06", "GetErpBankCodeRepoItemButtonEdit_ButtonClick", "BNK004"));
                Assert.Equal("BNK004", summary.Data("tl-06").ErpBankCode);
                Assert.Equal("Kaydedilebilir", summary.Data("tl-06").Status);

                Assert.Equal("PRJ2", PickCode(summary, "tl-08", "GetProjectCodeRepoItemButtonEdit_ButtonClick", "PRJ2").ProjectCode);
                Assert.Equal("R02", PickCode(summary, "tl-08", "GetMuhRefCodeRepoItemButtonEdit_ButtonClick", "R02").MuhRefCode);
                Assert.Equal("P02", PickCode(summary, "tl-08", "GetPlasiyerCodeRepoItemButtonEdit_ButtonClick", "P02").PlasiyerCode);
                Assert.Equal("642.01.001", PickCode(summary, "tl-08", "GetErpAccountingCodeRepoItemButtonEdit_ButtonClick", "642.01.001").AccountingCode);
                // Clearing tl-08's accounting code alone makes the row unregisterable, matching
                // what type 3 needs.
                summary.Press("GetErpAccountingCodeRepoItemButtonEdit_ButtonClick", ButtonPredefines.Delete).Wait();
                Assert.Equal("Kaydedilemez", summary.Data("tl-08").Status);

                Assert.Equal("KK002", PickCode(summary, "tl-14", "getErpCreditCardNoRepoItemButtonEdit_ButtonClick", "KK002").ErpCreditCardNo);

                // The cheque/bill lookup opens CheckBillForm, with a tick box in cell 0, the
                // number in cell 1, and only BC0002 listed for tl-10; accepting it also sets the
                // row's project code to PRJ2.
                summary.Focus("tl-10");
                var press = summary.Press("GetErpCheckBillNoRepoItemButtonEdit_ButtonClick", ButtonPredefines.Ellipsis);
                CheckBillForm checkBills = Ui.WaitFor<CheckBillForm>();
                Ui.Run(() =>
                {
                    DataGridView grid = checkBills.Controls.OfType<DataGridView>().First();
                    Assert.Equal(new[] { "BC0002" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
                    grid.Rows[0].Cells[0].Value = true;
                    ((Button)checkBills.AcceptButton).PerformClick();
                });
                press.Wait();
                Assert.Equal("BC0002", summary.Data("tl-10").ErpCheckBillNo);
                Assert.Equal("PRJ2", summary.Data("tl-10").ProjectCode);
                summary.Press("GetErpCheckBillNoRepoItemButtonEdit_ButtonClick", ButtonPredefines.Delete).Wait();
                Assert.Equal("Kaydedilemez", summary.Data("tl-10").Status);
            }
        }

        [Fact]
        public void TheGridExportsToPdfAndExcel()
        {
            string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            string xlsx = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var summary = Summary.Open())
            {
                Export(summary, "SaveAsPdfButton_Click", pdf);
                using (var document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                    Assert.True(document.Pages[0].Width.Point > document.Pages[0].Height.Point);

                // A second export shows the dates chosen since the first.
                Ui.Run(() => Ui.Field<DateEdit>(summary.Form, "dtStart").EditValue = DateTime.Today.AddDays(-3));
                Export(summary, "SaveAsExcel_Click", xlsx);
                using (var workbook = new XLWorkbook(xlsx))
                {
                    IXLWorksheet sheet = workbook.Worksheet(1);
                    Assert.Equal("Hesap Hareketleri", sheet.Cell(1, 1).GetString());
                    Assert.Contains(DateTime.Today.AddDays(-3).ToShortDateString() + " - " + DateTime.Today.ToShortDateString(), sheet.Cell(2, 1).GetString());
                    Assert.Contains("Erp Bank Code", sheet.Row(4).CellsUsed().Select(c => c.GetString()));
                    // Title in A1, date range in A2, captions in row 4 and row 3 unused make three
                    // non-data rows, so 20 grid rows give 23 used rows.
                    Assert.Equal(Ui.Run(() => summary.View.DataRowCount), sheet.RowsUsed().Count() - 3);
                }
            }
        }

        [Fact]
        public void RegisteredRowsAreGreyUnselectableAndReadOnlyAndSaveNeedsARegisterableRow()
        {
            using (var summary = Summary.Open())
            {
                var save = Ui.Field<SimpleButton>(summary.Form, "saveButton");
                summary.Select("tl-04");
                // tl-04 alone can't be saved, so the button stays off until the registerable tl-11
                // joins the selection.
                Assert.False(Ui.Run(() => save.Enabled));
                summary.Select("tl-04", "tl-11");
                Assert.True(Ui.Run(() => save.Enabled));

                // An unregisterable row's status is drawn red; once tl-11 is marked "Kaydedildi"
                // it is drawn grey and italic and leaves the selection.
                Assert.Equal(Color.Red, Draw(summary, "tl-04").ForeColor);
                Ui.Run(() => summary.View.SetRowCellValue(summary.Row("tl-11"), "Status", "Kaydedildi"));
                AppearanceObject registered = Draw(summary, "tl-11");
                Assert.Equal(Color.Gray, registered.ForeColor);
                Assert.True(registered.Font.Italic);
                Assert.DoesNotContain(summary.Row("tl-11"), Ui.Run(() => summary.View.GetSelectedRows()));

                summary.Focus("tl-11");
                // GridView_ShowingEditor must set Cancel for the focused registered row, so its
                // cells can't be edited.
                var editing = new CancelEventArgs();
                Ui.Call(summary.Form, "GridView_ShowingEditor", summary.View, editing);
                Assert.True(editing.Cancel);
            }
        }

        [Fact]
        public void StatusFollowsTheCodesEachSlipTypeNeeds()
        {
            // The form is built directly, only to call GetSummaryStatusText, and the cases trace
            // its rule by voucher type: 1 needs a customer or bank code, 2 a bank code, 3 and 6 an
            // accounting code, 4 a cheque/bill number, while 5 without codes and 0 even with all
            // four stay unregisterable.
            var info = new AccountInformation(Summary.TlAccount, "Örnek Bankası");
            AccountSummary form = Ui.Run(() => new AccountSummary(new BankAccountTransactionRequest(info), new BankAccountTransactionResponse(), info));
            string Status(int type, string bank = null, string customer = null, string checkBill = null, string accounting = null) =>
                form.GetSummaryStatusText(type, bank, customer, checkBill, accounting, null);

            Assert.Equal("Kaydedilebilir", Status(1, customer: "C"));
            Assert.Equal("Kaydedilebilir", Status(1, bank: "B"));
            Assert.Equal("Kaydedilemez", Status(1));
            Assert.Equal("Kaydedilebilir", Status(2, bank: "B"));
            Assert.Equal("Kaydedilemez", Status(2, customer: "C"));
            Assert.Equal("Kaydedilebilir", Status(3, accounting: "A"));
            Assert.Equal("Kaydedilemez", Status(3, bank: "B"));
            Assert.Equal("Kaydedilebilir", Status(4, checkBill: "X"));
            Assert.Equal("Kaydedilemez", Status(5));
            Assert.Equal("Kaydedilebilir", Status(6, accounting: "A"));
            Assert.Equal("Kaydedilemez", Status(0, bank: "B", customer: "C", checkBill: "X", accounting: "A"));
            Ui.Run(() => form.Dispose());
        }

        [Fact]
        public void SavingRefusesARowMissingWhatItsSlipNeeds()
        {
            using (var summary = Summary.Open())
            {
                // Each case empties one field of an otherwise complete row and expects the save
                // refusal for that field: five fields on tl-08, then the code that the slips of
                // tl-04, tl-06 and tl-10 each need.
                Assert.StartsWith("Proje uygulaması açık olduğundan", Refusal(summary, "tl-08", "ProjectCode"));
                Assert.StartsWith("Muhasebe uygulaması açık olduğundan", Refusal(summary, "tl-08", "MuhRefCode"));
                Assert.StartsWith("Plasiyer uygulaması açık olduğundan", Refusal(summary, "tl-08", "PlasiyerCode"));
                Assert.Equal("ERP Muhasebe Kodu bilgisi zorunludur.", Refusal(summary, "tl-08", "AccountingCode"));
                Assert.StartsWith("Dekont Seri No bilgisi zorunludur.", Refusal(summary, "tl-08", "DekontSeriNo"));
                Assert.Equal("ERP Cari Hesap bilgisi veya ERP Banka Kodu bilgisi zorunludur.", Refusal(summary, "tl-04", "ErpCustomerCode"));
                Assert.Equal("ERP Banka Kodu bilgisi zorunludur.", Refusal(summary, "tl-06", "ErpBankCode"));
                Assert.Equal("ERP Çek/Senet No bilgisi zorunludur.", Refusal(summary, "tl-10", "ErpCheckBillNo"));
            }
        }

        /// <summary>
        /// Empties one field of a row still marked registerable and saves it: gives back the refusal.
        /// </summary>
        private static string Refusal(Summary summary, string uniqueId, string field)
        {
            var row = summary.Data(uniqueId);
            // The field is found by name and set to an empty string, so it has to be a string
            // property; Status is forced to registerable so that the save gets past the status and
            // on to the field checks.
            var property = row.GetType().GetProperty(field);
            object kept = property.GetValue(row);
            Ui.Run(() =>
            {
                property.SetValue(row, string.Empty);
                row.Status = "Kaydedilebilir";
            });
            summary.Select(uniqueId);
            // Ui.Answer gets DialogResult.Yes once, and the text of the next Ui.Answer is returned
            // as the refusal; only the field is put back afterwards, while Status stays
            // registerable.
            Ui.Start(() => Ui.Call(summary.Form, "SaveButton_Click", summary.Form, EventArgs.Empty));
            Ui.Answer(DialogResult.Yes);
            string refusal = Ui.Answer();
            Ui.Run(() => property.SetValue(row, kept));
            return refusal;
        }

        private static void Fetch(Summary summary, DateTime? start, DateTime? end)
        {
            SetDate(Ui.Field<DateEdit>(summary.Form, "dtStart"), start);
            SetDate(Ui.Field<DateEdit>(summary.Form, "dtEnd"), end);
            Ui.Call(summary.Form, "GetDataButton_Click", summary.Form, EventArgs.Empty);
        }

        /// <summary>
        /// A missing date is cleared as on the screen: a click on the ticked check box of the picker.
        /// </summary>
        private static void SetDate(DateEdit edit, DateTime? date)
        {
            // Even a missing date is set to today first, so the box is ticked before the click at
            // x = 8, half the picker's height.
            Ui.Run(() => edit.EditValue = date ?? DateTime.Today);
            if (date.HasValue)
                return;
            var picker = Ui.Run(() => edit.Controls.OfType<DateTimePicker>().Single());
            var click = new MouseEventArgs(MouseButtons.Left, 1, 8, picker.Height / 2, 0);
            Ui.Call(picker, "OnMouseDown", click);
            Ui.Call(picker, "OnMouseUp", click);
        }

        private static void ChangeType(Summary summary, string handler, string slipType, params string[] uniqueIds)
        {
            // The handler works on the selected rows; whatever type is chosen, the change must end
            // with the success notice.
            summary.Select(uniqueIds);
            Ui.Start(() => Ui.Call(summary.Form, handler, summary.Form, EventArgs.Empty));
            ChangeSlipTypeForm dialog = Ui.WaitFor<ChangeSlipTypeForm>();
            Ui.Run(() =>
            {
                if (slipType != null)
                    dialog.Controls.OfType<RadioButton>().First(r => r.Text == slipType).Checked = true;
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal("Seçilen kayıtların fiş türü başarıyla değiştirilmiştir.", Ui.Answer());
        }

        private static Models.NetsisAccountSummaryData PickCode(Summary summary, string uniqueId, string handler, string code)
        {
            summary.Pick(uniqueId, handler, code);
            return summary.Data(uniqueId);
        }

        private static AppearanceObject Draw(Summary summary, string uniqueId)
        {
            // The event arguments are built by hand for the Status column with no cache and a
            // blank appearance, so the appearance read back holds only what
            // GridView_CustomDrawCell sets.
            var e = Ui.Run(() => new RowCellCustomDrawEventArgs(summary.Row(uniqueId), summary.View.Columns["Status"], null, new AppearanceObject()));
            Ui.Call(summary.Form, "GridView_CustomDrawCell", summary.View, e);
            return e.Appearance;
        }

        /// <summary>
        /// Presses the export button and answers its save dialog with the path.
        /// </summary>
        private static void Export(Summary summary, string handler, string path)
        {
            // The handler goes to Ui.Start and is waited on only after the "DialogForm" is filled
            // in: its "owner" field leads to the file dialog, whose name box takes the path before
            // its save button is clicked.
            var exporting = Ui.Start(() => Ui.Call(summary.Form, handler, summary.Form, EventArgs.Empty));
            Form dialog = Ui.WaitFor<Form>(f => f.GetType().Name == "DialogForm");
            Ui.Run(() =>
            {
                object fileDialog = Ui.Field<object>(dialog, "owner");
                Ui.Field<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
                Ui.Field<Button>(fileDialog, "openSaveButton").PerformClick();
            });
            exporting.Wait();
            Assert.True(File.Exists(path));
        }
    }
}
