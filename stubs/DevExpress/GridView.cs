// Stand-in for DevExpress XtraGrid's GridView: the bound objects in the sort order, row handles
// counting the shown rows, check-box row selection, focused row and the view's events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    public class GridOptionsPrint
    {
        public string RtfPageHeader { get; set; } = string.Empty;
        public bool EnableAppearanceOddRow { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInPrintExport { get; set; }
    }

    public class GridOptionsView
    {
        /// <summary>
        /// These options are kept but not acted on: no auto-filter row, filter panel or group panel
        /// ever appears, and rows are never grouped, unlike DevExpress.
        /// </summary>
        public bool ShowAutoFilterRow { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridView : BaseView
    {
        public const int InvalidRowHandle = int.MinValue;
        private List<object> _rows = new List<object>();
        private readonly SortedSet<int> _selected = new SortedSet<int>();
        private GridControl _gridControl;

        public GridView() => Columns = new GridColumnCollection(this);

        public string Name { get; set; }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridColumnCollection Columns { get; }
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CancelEventHandler ShowingEditor;
        public event CellValueChangedEventHandler CellValueChanged;
        public event PrintInitializeEventHandler PrintInitialize;
        public event EventHandler Click;

        public GridControl GridControl
        {
            get => _gridControl;
            set
            {
                _gridControl = value;
                if (value != null && value.MainView != this)
                    value.MainView = this;
            }
        }

        public int FocusedRowHandle { get; set; } = InvalidRowHandle;
        private GridColumn _focusedColumn;

        /// <summary>
        /// The focused cell's column; the first visible column until a cell is focused.
        /// </summary>
        public GridColumn FocusedColumn
        {
            get => _focusedColumn ?? VisibleColumns().FirstOrDefault();
            set => _focusedColumn = value;
        }
        public int DataRowCount => _rows.Count;
        public int SelectedRowsCount => _selected.Count;

        /// <summary>
        /// False while a header is being clicked or an editor is open.
        /// </summary>
        public bool IsDefaultState => GridControl == null || GridControl.InDefaultState;

        /// <summary>
        /// Binds the rows of the data source, ordered by SortInfo; the selection is cleared.
        /// </summary>
        internal void SetData(IEnumerable source)
        {
            IEnumerable<object> rows = source?.Cast<object>().ToList() ?? new List<object>();
            IOrderedEnumerable<object> ordered = null;
            // Sorting is applied only when data is bound; later changes to SortInfo do not reorder
            // the rows as they do in DevExpress.
            foreach (var sort in SortInfo.Where(s => s.SortOrder != ColumnSortOrder.None && s.Column != null))
            {
                Func<object, object> key = r => Value(r, sort.Column.FieldName);
                bool descending = sort.SortOrder == ColumnSortOrder.Descending;
                ordered = ordered == null
                    ? (descending ? rows.OrderByDescending(key, Comparer<object>.Default) : rows.OrderBy(key, Comparer<object>.Default))
                    : (descending ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default));
            }
            _rows = (ordered ?? rows).ToList();
            _selected.Clear();
            FocusedRowHandle = _rows.Count > 0 ? 0 : InvalidRowHandle;
            GridControl?.RebuildRows();
        }

        internal void LayoutChanged() => GridControl?.RebuildColumns();

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;

        public object GetRowCellValue(int rowHandle, string fieldName) => Value(GetRow(rowHandle), fieldName);

        public object GetRowCellValue(int rowHandle, GridColumn column) => GetRowCellValue(rowHandle, column?.FieldName);

        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);

        /// <summary>
        /// Writes the bound object's property; CellValueChanged follows when a column shows the field.
        /// </summary>
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            object row = GetRow(rowHandle);
            PropertyInfo property = row?.GetType().GetProperty(fieldName ?? string.Empty);
            if (property == null || !property.CanWrite)
                return;
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            object converted = value == null || value == DBNull.Value ? null
                : type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
            property.SetValue(row, converted);
            GridControl?.RefreshRow(rowHandle);
            GridColumn column = Columns[fieldName];
            if (column != null)
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, converted));
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value) => SetRowCellValue(rowHandle, column?.FieldName, value);

        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, fieldName, value);

        public int[] GetSelectedRows() => _selected.ToArray();

        public void SelectRow(int rowHandle)
        {
            if (rowHandle >= 0 && rowHandle < _rows.Count && _selected.Add(rowHandle))
                OnSelectionChanged(rowHandle);
        }

        public void UnselectRow(int rowHandle)
        {
            if (_selected.Remove(rowHandle))
                OnSelectionChanged(rowHandle);
        }

        public void ClearSelection()
        {
            if (_selected.Count == 0)
                return;
            var rows = _selected.ToArray();
            _selected.Clear();
            foreach (int row in rows)
                GridControl?.RefreshRow(row);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(InvalidRowHandle));
        }

        internal bool IsRowSelected(int rowHandle) => _selected.Contains(rowHandle);

        private void OnSelectionChanged(int rowHandle)
        {
            GridControl?.RefreshRow(rowHandle);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(rowHandle));
        }

        public void RefreshRow(int rowHandle) => GridControl?.RefreshRow(rowHandle);

        public void RefreshRowCell(int rowHandle, GridColumn column) => GridControl?.RefreshRow(rowHandle);

        public void CloseEditor() => GridControl?.HideEditor();

        public BaseViewInfo GetViewInfo() => new GridViewInfo(this);

        public void ExportToPdf(string filePath) => Exporter.Pdf(this, filePath, Printing());

        public void ExportToXlsx(string filePath) => Exporter.Xlsx(this, filePath, Printing());

        private PrintingSystemBase Printing()
        {
            var printingSystem = new PrintingSystemBase();
            PrintInitialize?.Invoke(this, new PrintInitializeEventArgs(printingSystem));
            return printingSystem;
        }

        /// <summary>
        /// The visible columns in their order that export and print.
        /// </summary>
        internal List<GridColumn> PrintedColumns() =>
            VisibleColumns().Where(c => c.OptionsColumn.Printable != DefaultBoolean.False).ToList();

        internal List<GridColumn> VisibleColumns() =>
            Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();

        internal bool RaiseShowingEditor()
        {
            var e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);

        internal RowCellCustomDrawEventArgs RaiseCustomDrawCell(int rowHandle, GridColumn column)
        {
            var e = new RowCellCustomDrawEventArgs(rowHandle, column, GetRowCellValue(rowHandle, column), new AppearanceObject());
            CustomDrawCell?.Invoke(this, e);
            return e;
        }

        /// <summary>
        /// Values come only from public properties by name, so rows of a bound DataTable give null
        /// for every field, where DevExpress reads the table's columns.
        /// </summary>
        internal static object Value(object row, string fieldName) =>
            row?.GetType().GetProperty(fieldName ?? string.Empty)?.GetValue(row);
    }
}
