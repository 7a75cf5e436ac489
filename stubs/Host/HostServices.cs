// Stand-in for the ERP program's plug-in services: its lookup window over the company database, its
// form opening (shown as a notice naming the form asked for) and the trusted key.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NAF.Plugin;

namespace Host
{
    public class HostServices : IHostServices
    {
        private readonly string _companyDatabase;
        private readonly string _trustedKey = Guid.NewGuid().ToString("N");

        public HostServices(string companyDatabase) => _companyDatabase = companyDatabase;

        public string OpenLookUp(string viewName, string whereClause, string caption, IList<KeyValuePair<string, string>> fieldNamesAndCaptions, int returnIndex)
        {
            var rows = new DataTable();
            string sql = "SELECT " + string.Join(", ", fieldNamesAndCaptions.Select(f => f.Key.Trim())) + " FROM " + viewName +
                (string.IsNullOrEmpty(whereClause) ? string.Empty : " WHERE " + whereClause);
            using (var connection = new SqlConnection(_companyDatabase))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                    rows.Load(reader);
            }

            using (var form = new LookUpForm(caption, rows, fieldNamesAndCaptions.Select(f => f.Value).ToList()))
            {
                if (form.ShowDialog() != DialogResult.OK || form.PickedRow == null)
                    return string.Empty;
                return Convert.ToString(form.PickedRow[returnIndex - 1]);
            }
        }

        public void OpenForm(int mainFormId, int subFormId, IList<string> parameters, string mode)
        {
            string text = $"ERP formu {mainFormId}/{subFormId} ({mode}) açıldı. Parametreler: {string.Join(", ", parameters)}";
            Console.WriteLine(text);
            using (var form = new Form { Text = "ERP Formu", ClientSize = new Size(420, 90), StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(new Label { Name = "request", Text = text, Dock = DockStyle.Fill });
                form.ShowDialog();
            }
        }

        public string TrustedKey() => _trustedKey;

        public AppSettingConfig AppSettingConfig() => new AppSettingConfig { group = "NETSIS" };
    }

    /// <summary>
    /// The host's lookup window: the rows with the asked captions; OK or a double click picks one.
    /// </summary>
    public class LookUpForm : Form
    {
        private readonly DataGridView _grid;
        private readonly DataTable _rows;

        public LookUpForm(string caption, DataTable rows, IList<string> captions)
        {
            _rows = rows;
            Text = caption;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(600, 360);
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                DataSource = rows,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
            _grid.DataBindingComplete += (s, e) =>
            {
                for (int i = 0; i < captions.Count && i < _grid.Columns.Count; i++)
                    _grid.Columns[i].HeaderText = captions[i];
            };
            _grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) { DialogResult = DialogResult.OK; } };
            var ok = new Button { Text = "Seç", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Vazgeç", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public DataRow PickedRow => _grid.CurrentRow == null || _grid.CurrentRow.Index < 0 || _grid.CurrentRow.Index >= _rows.Rows.Count
            ? null : _rows.Rows[_grid.CurrentRow.Index];
    }
}
