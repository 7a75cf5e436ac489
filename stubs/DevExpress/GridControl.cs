// Stand-in for DevExpress XtraGrid's GridControl: shows its view's rows in a DataGridView with a
// check-box selector column, in-place text editing and the buttons of button-edit columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView _grid;
        private BaseView _mainView;
        private object _dataSource;
        private bool _filling;
        private bool _headerClicked;
        private Control _editor;

        public GridControl()
        {
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
                MultiSelect = false
            };
            Controls.Add(_grid);
            _grid.CellClick += OnCellClick;
            _grid.ColumnHeaderMouseClick += OnHeaderClick;
            _grid.CellBeginEdit += OnCellBeginEdit;
            _grid.CellEndEdit += OnCellEndEdit;
            _grid.CellFormatting += OnCellFormatting;
            _grid.Scroll += (s, e) => HideEditor();
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public BaseView MainView
        {
            get => _mainView;
            set
            {
                _mainView = value;
                if (View != null)
                {
                    View.GridControl = this;
                    RebuildColumns();
                    View.SetData(Rows(_dataSource));
                }
            }
        }

        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                View?.SetData(Rows(value));
            }
        }

        internal bool InDefaultState => !_headerClicked && _editor == null;

        private GridView View => _mainView as GridView;

        private static IEnumerable Rows(object source) =>
            source is BindingSource binding ? (binding.DataSource is Type ? null : binding.List) : source as IEnumerable;

        internal void RebuildColumns()
        {
            if (View == null)
                return;
            HideEditor();
            _grid.Columns.Clear();
            // The selector column is always added, whatever OptionsSelection says; in DevExpress
            // it shows only when MultiSelect is on and MultiSelectMode is CheckBoxRowSelect.
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Selected", HeaderText = "", Width = 30, ReadOnly = true });
            foreach (GridColumn column in View.VisibleColumns())
            {
                // Columns are NotSortable, so a header click never sorts here, unlike DevExpress,
                // whose header click sorts by default; the order comes only from SortInfo when
                // data is bound.
                _grid.Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = column.Name ?? column.FieldName,
                    HeaderText = column.Caption,
                    Width = Math.Max(column.Width, column.MinWidth),
                    ReadOnly = !column.OptionsColumn.AllowEdit || column.ColumnEdit != null,
                    Tag = column,
                    SortMode = DataGridViewColumnSortMode.NotSortable
                });
            }
            RebuildRows();
        }

        internal void RebuildRows()
        {
            if (View == null || _grid.Columns.Count == 0)
                return;
            HideEditor();
            _filling = true;
            _grid.Rows.Clear();
            if (View.DataRowCount > 0)
                _grid.Rows.Add(View.DataRowCount);
            _filling = false;
            for (int row = 0; row < View.DataRowCount; row++)
                RefreshRow(row);
        }

        internal void RefreshRow(int rowHandle)
        {
            if (View == null || rowHandle < 0 || rowHandle >= _grid.Rows.Count)
                return;
            _filling = true;
            DataGridViewRow row = _grid.Rows[rowHandle];
            row.Cells[0].Value = View.IsRowSelected(rowHandle);
            for (int i = 1; i < _grid.Columns.Count; i++)
            {
                row.Cells[i].Value = Exporter.Text(View.GetRowCellValue(rowHandle, (GridColumn)_grid.Columns[i].Tag));
            }
            _filling = false;
        }

        internal Rectangle? CellBounds(int rowHandle, GridColumn column)
        {
            int index = ColumnIndex(column);
            if (index < 0 || rowHandle < 0 || rowHandle >= _grid.Rows.Count)
                return null;
            Rectangle cell = _grid.GetCellDisplayRectangle(index, rowHandle, false);
            Form form = FindForm();
            Point location = form == null ? cell.Location : form.PointToClient(_grid.PointToScreen(cell.Location));
            return new Rectangle(location, cell.Size);
        }

        private int ColumnIndex(GridColumn column)
        {
            for (int i = 1; i < _grid.Columns.Count; i++)
                if (_grid.Columns[i].Tag == column)
                    return i;
            return -1;
        }

        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (View == null || e.RowIndex < 0)
                return;
            View.FocusedRowHandle = e.RowIndex;
            if (e.ColumnIndex == 0)
            {
                if (View.IsRowSelected(e.RowIndex)) View.UnselectRow(e.RowIndex);
                else View.SelectRow(e.RowIndex);
            }
            else if (e.ColumnIndex > 0)
            {
                var column = (GridColumn)_grid.Columns[e.ColumnIndex].Tag;
                View.FocusedColumn = column;
                View.RaiseClick();
                // A button-edit cell gets only its buttons laid over the cell, without the text
                // box that a DevExpress ButtonEdit shows beside them.
                if (column.ColumnEdit is RepositoryItemButtonEdit buttonEdit && column.OptionsColumn.AllowEdit && View.RaiseShowingEditor())
                    ShowButtons(buttonEdit, e.RowIndex, e.ColumnIndex);
            }
        }

        /// <summary>
        /// A click on the selector's header selects every row, or clears the selection when all are
        /// selected; any header click leaves the default state while Click runs.
        /// </summary>
        private void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (View == null)
                return;
            _headerClicked = true;
            View.RaiseClick();
            if (e.ColumnIndex == 0)
            {
                if (View.SelectedRowsCount == View.DataRowCount) View.ClearSelection();
                else for (int row = 0; row < View.DataRowCount; row++) View.SelectRow(row);
            }
            _headerClicked = false;
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            View.FocusedRowHandle = e.RowIndex;
            View.FocusedColumn = _grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (e.ColumnIndex == 0 || !View.RaiseShowingEditor())
                e.Cancel = true;
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (_filling || e.ColumnIndex <= 0)
                return;
            var column = (GridColumn)_grid.Columns[e.ColumnIndex].Tag;
            View.SetRowCellValue(e.RowIndex, column.FieldName, _grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (View == null || e.RowIndex < 0 || e.ColumnIndex <= 0 || _filling)
                return;
            var drawn = View.RaiseCustomDrawCell(e.RowIndex, (GridColumn)_grid.Columns[e.ColumnIndex].Tag);
            if (!drawn.Appearance.ForeColor.IsEmpty)
                e.CellStyle.ForeColor = drawn.Appearance.ForeColor;
            if (drawn.Appearance.Font != null)
                e.CellStyle.Font = drawn.Appearance.Font;
        }

        private void ShowButtons(RepositoryItemButtonEdit item, int row, int column)
        {
            HideEditor();
            Rectangle cell = _grid.GetCellDisplayRectangle(column, row, false);
            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Bounds = cell, BackColor = SystemColors.Window, Margin = Padding.Empty };
            foreach (EditorButton button in item.Buttons.AsEnumerable().Reverse())
            {
                var pressed = button;
                // A label, not a Button: Mono's button insets its text by 4 pixels a side and draws none
                // when the rest is lower than the font, as it is in a grid row.
                var control = new Label
                {
                    Text = button.Kind == ButtonPredefines.Delete ? "X" : "...",
                    TextAlign = ContentAlignment.MiddleCenter,
                    BorderStyle = BorderStyle.FixedSingle,
                    BackColor = SystemColors.Control,
                    Cursor = Cursors.Hand,
                    Width = 26,
                    Height = Math.Max(cell.Height - 2, 12),
                    Margin = new Padding(1, 0, 0, 0)
                };
                control.Click += (s, e) => item.PerformClick(pressed);
                panel.Controls.Add(control);
            }
            _editor = panel;
            _grid.Controls.Add(panel);
            panel.BringToFront();
        }

        internal void HideEditor()
        {
            if (_editor == null)
                return;
            _grid.Controls.Remove(_editor);
            _editor.Dispose();
            _editor = null;
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub; in DevExpress they hold back the
        /// control's updates while designer code sets it up.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
