// Stand-in for the DevExpress WinForms suite: the grid control, its columns, the base view with
// its event arguments, the hit info and the card view (DevExpress.XtraGrid.*). The working grid
// view is in GridView.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        private readonly ViewCollection _ViewCollection = new ViewCollection();
        private BaseView _MainView;
        private object _DataSource;

        public event EventHandler DataSourceChanged;

        public ViewCollection ViewCollection
        {
            get { return _ViewCollection; }
        }

        public BaseView MainView
        {
            get { return _MainView; }
            set
            {
                _MainView = value;
                if (value != null) value.GridControl = this;
            }
        }

        /// <summary>
        /// The view is bound (columns exist) before DataSourceChanged handlers run; the first row is focused after
        /// them.
        /// </summary>
        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                if (_DataSource == value) return;
                _DataSource = value;
                GridView view = _MainView as GridView;
                // Only a DataTable is bound in this stub; any other source, such as a DataView or
                // a list, reaches Bind as null, while DevExpress also binds lists, views and
                // binding sources.
                if (view != null) view.Bind(value as DataTable);
                if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
                if (view != null) view.AfterBind();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ViewCollection : List<BaseView>
    {
    }

    public class GridSummaryItem
    {
        private readonly GridColumn _Column;
        private SummaryItemType _SummaryType;

        internal GridSummaryItem(GridColumn column)
        {
            _Column = column;
        }

        public SummaryItemType SummaryType
        {
            get { return _SummaryType; }
            set
            {
                _SummaryType = value;
                _Column.Changed();
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private readonly FormatInfo _DisplayFormat = new FormatInfo();
        private string _Caption;
        private bool _Visible = true;
        private int _Width;

        internal GridColumn(GridView view, string fieldName)
        {
            View = view;
            FieldName = fieldName;
            OptionsColumn = new OptionsColumn(this);
            SummaryItem = new GridSummaryItem(this);
        }

        public GridView View { get; private set; }

        public string FieldName { get; set; }

        public string Caption
        {
            get { return _Caption ?? FieldName; }
            set
            {
                _Caption = value;
                Changed();
            }
        }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                Changed();
            }
        }

        /// <summary>
        /// 0 = the grid's default width.
        /// </summary>
        public int Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                Changed();
            }
        }

        public OptionsColumn OptionsColumn { get; private set; }

        /// <summary>
        /// Changing FormatType or FormatString makes no UpdateColumn call in this stub, unlike
        /// Caption, Visible, Width, AllowEdit and SummaryType, while in DevExpress a new display
        /// format shows at once.
        /// </summary>
        public FormatInfo DisplayFormat
        {
            get { return _DisplayFormat; }
        }

        public GridSummaryItem SummaryItem { get; private set; }

        internal void Changed()
        {
            View.UpdateColumn(this);
        }
    }

    public class OptionsColumn
    {
        private readonly GridColumn _Column;
        private bool _AllowEdit = true;

        internal OptionsColumn(GridColumn column)
        {
            _Column = column;
        }

        public bool AllowEdit
        {
            get { return _AllowEdit; }
            set
            {
                _AllowEdit = value;
                _Column.Changed();
            }
        }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> _Items = new List<GridColumn>();

        public int Count
        {
            get { return _Items.Count; }
        }

        /// <summary>
        /// null when there is no such column.
        /// </summary>
        public GridColumn this[string fieldName]
        {
            get { return _Items.Find(column => column.FieldName == fieldName); }
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The view fills the list itself and rebuilds its grid once afterwards.
        /// </summary>
        internal List<GridColumn> Items
        {
            get { return _Items; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl _GridControl;

        public GridControl GridControl
        {
            get { return _GridControl; }
            set
            {
                _GridControl = value;
                if (value != null && value.MainView == this) Attach(value);
            }
        }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Puts the view's UI into the grid control whose main view it is.
        /// </summary>
        internal virtual void Attach(GridControl control)
        {
        }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>
    /// These arguments carry no row handles in this stub, unlike DevExpress, whose arguments give
    /// the previous and the new focused row handle.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn focusedColumn)
        {
            FocusedColumn = focusedColumn;
        }

        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText)
        {
            Column = column;
            Value = value;
            DisplayText = displayText;
        }

        public GridColumn Column { get; private set; }

        public object Value { get; private set; }

        public string DisplayText { get; set; }
    }

    public enum ShowFilterPanelMode
    {
        Default,
        Never
    }

    public enum ScrollVisibility
    {
        Auto
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InColumnPanel { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>
    /// A CardView puts nothing into its grid control in this stub, since it does not override
    /// Attach, and its two properties only store values, unlike DevExpress, which shows the rows as
    /// cards.
    /// </summary>
    public class CardView : BaseView
    {
        public int FocusedCardTopFieldIndex { get; set; }

        public ScrollVisibility VertScrollVisibility { get; set; }
    }
}
