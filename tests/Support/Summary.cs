using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using fenmeLia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace fenmeLia.Tests
{
    /// <summary>
    /// An account's summary window, opened as the dashboard page opens it, closed on dispose.
    /// </summary>
    public sealed class Summary : IDisposable
    {
        public const string TlAccount = "{\"Iban\":\"TR110009010000000000000001\",\"AccountNo\":\"10000001\",\"Currency\":\"TRY\"}";
        public const string UsdAccount = "{\"Iban\":\"TR220009010000000000000002\",\"AccountNo\":\"10000002\",\"Currency\":\"USD\"}";

        private readonly Task _opening;

        private Summary(AccountSummary form, Task opening)
        {
            Form = form;
            _opening = opening;
        }

        public AccountSummary Form { get; }

        public GridView View => Ui.Field<GridView>(Form, "gridView");

        public static Summary Open(string account = TlAccount)
        {
            Task opening = Ui.Start(() => Ui.Scripting.OpenAccountSummary(account, "Örnek Bankası"));
            AccountSummary form = Ui.WaitFor<AccountSummary>(f => Ui.Field<LabelControl>(f, "bankLabelControl").Text.StartsWith("Banka"));
            return new Summary(form, opening);
        }

        public int Row(string uniqueId) => Ui.Run(() =>
            Enumerable.Range(0, View.DataRowCount).First(i => ((NetsisAccountSummaryData)View.GetRow(i)).UniqueId == uniqueId));

        public NetsisAccountSummaryData Data(string uniqueId) => Ui.Run(() => (NetsisAccountSummaryData)View.GetRow(Row(uniqueId)));

        public bool Has(string uniqueId) => Ui.Run(() =>
            Enumerable.Range(0, View.DataRowCount).Any(i => ((NetsisAccountSummaryData)View.GetRow(i)).UniqueId == uniqueId));

        public void Select(params string[] uniqueIds) => Ui.Run(() =>
        {
            View.ClearSelection();
            foreach (string id in uniqueIds)
                View.SelectRow(Row(id));
        });

        public void Focus(string uniqueId) => Ui.Run(() => View.FocusedRowHandle = Row(uniqueId));

        /// <summary>
        /// Saves the given rows with the Save button, confirming its question; gives back the
        /// closing message.
        /// </summary>
        public string Save(params string[] uniqueIds)
        {
            Select(uniqueIds);
            Ui.Start(() => Ui.Call(Form, "SaveButton_Click", Form, EventArgs.Empty));
            Ui.Answer(DialogResult.Yes);
            return Ui.Answer();
        }

        /// <summary>
        /// Picks a code for a row through its column's lookup, as the editor's ellipsis opens it;
        /// gives back the codes the lookup listed.
        /// </summary>
        public List<string> Pick(string uniqueId, string handler, string code)
        {
            Focus(uniqueId);
            Task press = Press(handler, DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis);
            List<string> listed = Ui.Pick(code);
            press.Wait();
            return listed;
        }

        /// <summary>
        /// Presses a button of the focused row's cell editor, as a click on it does.
        /// </summary>
        public Task Press(string handler, DevExpress.XtraEditors.Controls.ButtonPredefines kind) =>
            Ui.Start(() => Ui.Call(Form, handler, Form, new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(new DevExpress.XtraEditors.Controls.EditorButton(kind))));

        public void Dispose()
        {
            Ui.Run(() => Form.Close());
            // Mono's modal loop sees its closed window only when a next message comes, so the
            // wait keeps sending it empty ones.
            for (int i = 0; i < 300 && !_opening.Wait(100); i++)
                Ui.Run(() => { });
        }
    }
}
