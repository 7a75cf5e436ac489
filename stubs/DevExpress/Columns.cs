// Stand-in for DevExpress XtraGrid: columns, their options and the view's sort order, plus the
// view-level types the grid's events and view info hand out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean Printable { get; set; }
    }

    public class GridColumn : Component
    {
        private bool _visible;
        private string _caption;

        public string FieldName { get; set; }
        public string Name { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public object Tag { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        /// <summary>
        /// The header text: the field name in words unless set.
        /// </summary>
        public string Caption
        {
            get => _caption ?? Regex.Replace(FieldName ?? string.Empty, "(?<=[a-z])(?=[A-Z])", " ");
            set => _caption = value;
        }

        /// <summary>
        /// In this stub, Visible and VisibleIndex are independent, and setting one leaves the other
        /// unchanged. In XtraGrid, a column is shown exactly when its VisibleIndex is 0 or more,
        /// and setting Visible changes VisibleIndex.
        /// </summary>
        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                View?.LayoutChanged();
            }
        }

        internal GridView View { get; set; }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> _columns = new List<GridColumn>();
        private readonly GridView _view;

        internal GridColumnCollection(GridView view) => _view = view;

        public int Count => _columns.Count;

        public GridColumn this[int index] => _columns[index];

        /// <summary>
        /// The column bound to the field, or null.
        /// </summary>
        public GridColumn this[string fieldName] => _columns.FirstOrDefault(c => c.FieldName == fieldName);

        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns)
                column.View = _view;
            _columns.AddRange(columns);
            _view.LayoutChanged();
        }

        public IEnumerator<GridColumn> GetEnumerator() => _columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] sortInfos) => base.AddRange(sortInfos);
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class BaseView : Component, ISupportInitialize
    {
        /// <summary>
        /// Both methods are empty here, so nothing is held back between them. XtraGrid views
        /// instead defer layout updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class PrintInitializeEventArgs : EventArgs
    {
        public PrintInitializeEventArgs(PrintingSystemBase printingSystem) => PrintingSystem = printingSystem;

        public PrintingSystemBase PrintingSystem { get; }
    }

    public delegate void PrintInitializeEventHandler(object sender, PrintInitializeEventArgs e);

    public class BaseViewInfo
    {
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridCellInfo
    {
        public GridCellInfo(Rectangle bounds) => Bounds = bounds;

        public Rectangle Bounds { get; }
    }

    public class GridViewInfo : DevExpress.XtraGrid.Views.Base.BaseViewInfo
    {
        private readonly GridView _view;

        internal GridViewInfo(GridView view) => _view = view;

        /// <summary>
        /// The cell's bounds in its form's client coordinates, or null when it is not shown.
        /// </summary>
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            Rectangle? bounds = _view.GridControl?.CellBounds(rowHandle, column);
            return bounds.HasValue ? new GridCellInfo(bounds.Value) : null;
        }
    }
}
