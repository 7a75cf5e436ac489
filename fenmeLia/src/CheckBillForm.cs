/*
 * A modal picker. The constructor maps the row direction and slip type to one of four cheque or
 * note kinds, loads that list once through ProcessHelper.GetCheckBills, and shows it in a grid
 * with a check column. Seç copies the checked entries into selectedCheckBills, which stays empty
 * on cancel.
 */
using eLogoBanking.Common.Models.Enums;
using fenmeLia.Models;
using fenmeLia.Process;
using NetOpenX50;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace fenmeLia
{
    /// <summary>
    /// Lists the portfolio's cheques or notes that a row of the given direction can pay or collect:
    /// customers' for a credit row, the firm's own for a debit row. The checked ones are picked.
    /// </summary>
    public class CheckBillForm : Form
    {
        private readonly DataGridView grid;
        private readonly List<CheckBillModel> checkBills;

        public List<CheckBillModel> selectedCheckBills = new List<CheckBillModel>();

        public CheckBillForm(string type, TransactionVoucherType voucherType)
        {
            // Only Credit, Alacak and A count as credit; any other string, null included, is
            // treated as debit.
            bool credit = type == "Credit" || type == "Alacak" || type == "A";
            // Only SenetFisi selects notes; every other slip type, Havale included, selects
            // cheques. For example, a credit row on SenetFisi gives csMSEN, and a debit row on
            // CekFisi gives csBCEK.
            TCekSenType cekSenType = voucherType == TransactionVoucherType.SenetFisi
                ? (credit ? TCekSenType.csMSEN : TCekSenType.csBSEN)
                : (credit ? TCekSenType.csMCEK : TCekSenType.csBCEK);
            checkBills = ProcessHelper.GetCheckBills(cekSenType);

            Text = voucherType == TransactionVoucherType.SenetFisi ? "Senet Seçimi" : "Çek Seçimi";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(720, 360);
            // AllowUserToAddRows is off, so the grid has no trailing new row and row i stays the
            // i-th entry of checkBills.
            grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AutoGenerateColumns = false };
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Selected", HeaderText = "", Width = 30 });
            foreach (var column in new[] { ("No", 90), ("Seri", 80), ("Vade", 90), ("Tutar", 90), ("Plasiyer", 80), ("Proje", 80), ("Ref. Kodu", 80) })
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = column.Item1, Width = column.Item2, ReadOnly = true });
            // Rows are added in list order with column 0 set to false; the Seç handler relies on
            // this order to map rows back to models.
            foreach (CheckBillModel checkBill in checkBills)
                grid.Rows.Add(false, checkBill.CheckBillNo, checkBill.SeriNo, checkBill.DueDate.ToShortDateString(), checkBill.Amount.ToString("N2"),
                    checkBill.PlasiyerCode, checkBill.ProjectCode, checkBill.MuhRefCode);

            var ok = new Button { Text = "Seç", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Vazgeç", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                // Commits a checkbox still in edit; otherwise the last box clicked would not yet
                // show in its cell's Value.
                grid.EndEdit();
                // true.Equals is false for both null and false, so only cells holding true are
                // picked.
                selectedCheckBills = checkBills.Where((c, i) => true.Equals(grid.Rows[i].Cells[0].Value)).ToList();
            };
        }
    }
}
