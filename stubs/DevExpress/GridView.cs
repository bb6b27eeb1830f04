// Stand-in for the DevExpress WinForms suite: the grid view (DevExpress.XtraGrid.Views.Grid).
// It shows its DataView in a read-only DataGridView and edits cells through its own editor
// pipeline (ShowEditor / PostEditor), because Mono's DataGridView editing does not commit.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView
    {
        private readonly DataGridView dataGridView = new DataGridView();
        private readonly Label footer = new Label();
        private readonly GridColumnCollection _Columns;
        private readonly GridOptionsBehavior _OptionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsNavigation _OptionsNavigation = new GridOptionsNavigation();
        private readonly GridOptionsView _OptionsView = new GridOptionsView();
        private readonly GridOptionsMenu _OptionsMenu = new GridOptionsMenu();
        private DataTable _Table;
        private DataView _DataView;
        private string _ActiveFilterString = "";
        private int _FocusedRowHandle = -1;
        private GridColumn _FocusedColumn;
        private TextEdit _ActiveEditor;

        /// <summary>
        /// The view itself is changing the DataGridView (its current-cell events are not the user's).
        /// </summary>
        private bool _Moving;

        /// <summary>
        /// An editor value is being validated and stored.
        /// </summary>
        private bool _Posting;

        public GridView()
        {
            _Columns = new GridColumnCollection();
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.AutoGenerateColumns = false;
            dataGridView.ReadOnly = true;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.RowHeadersVisible = false;
            dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dataGridView.MultiSelect = false;
            dataGridView.CurrentCellChanged += OnCurrentCellChanged;
            dataGridView.CellClick += OnCellClick;
            dataGridView.KeyPress += OnKeyPress;
            dataGridView.CellFormatting += OnCellFormatting;
            dataGridView.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (MouseUp != null) MouseUp(this, e);
            };
            footer.Dock = DockStyle.Bottom;
            footer.Height = 20;
            footer.Visible = false;
        }

        public event CellMergeEventHandler CellMerge;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event FocusedColumnChangedEventHandler FocusedColumnChanged;

        public event CellValueChangedEventHandler CellValueChanged;

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        public event MouseEventHandler MouseUp;

        public event RowCellStyleEventHandler RowCellStyle;

        public GridOptionsBehavior OptionsBehavior
        {
            get { return _OptionsBehavior; }
        }

        public GridOptionsNavigation OptionsNavigation
        {
            get { return _OptionsNavigation; }
        }

        public GridOptionsView OptionsView
        {
            get { return _OptionsView; }
        }

        public GridOptionsMenu OptionsMenu
        {
            get { return _OptionsMenu; }
        }

        public GridColumnCollection Columns
        {
            get { return _Columns; }
        }

        public object DataSource
        {
            get { return _Table; }
        }

        public int RowCount
        {
            get { return _DataView == null ? 0 : _DataView.Count; }
        }

        public int FocusedRowHandle
        {
            get { return _FocusedRowHandle; }
            set
            {
                if (value == _FocusedRowHandle) return;
                CloseEditor();
                HideEditor();
                int previous = _FocusedRowHandle;
                if (previous >= 0 && previous < RowCount) Quietly(_DataView[previous].EndEdit);
                _FocusedRowHandle = value;
                MoveCurrentCell();
                if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs());
            }
        }

        public GridColumn FocusedColumn
        {
            get { return _FocusedColumn; }
            set
            {
                if (value == _FocusedColumn) return;
                CloseEditor();
                HideEditor();
                _FocusedColumn = value;
                MoveCurrentCell();
                if (FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(value));
            }
        }

        public object FocusedValue
        {
            get { return _FocusedColumn == null ? null : GetRowCellValue(_FocusedRowHandle, _FocusedColumn.FieldName); }
        }

        /// <summary>
        /// DataView.RowFilter syntax.
        /// </summary>
        public string ActiveFilterString
        {
            get { return _ActiveFilterString; }
            set
            {
                _ActiveFilterString = value ?? "";
                if (_DataView == null) return;
                Quietly(() => _DataView.RowFilter = _ActiveFilterString);
                if (_FocusedRowHandle < 0 || _FocusedRowHandle >= RowCount) FocusedRowHandle = RowCount > 0 ? 0 : -1;
                MoveCurrentCell();
                UpdateFooter();
            }
        }

        public BaseEdit ActiveEditor
        {
            get { return _ActiveEditor; }
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetRowCellValue(_FocusedRowHandle, fieldName);
        }

        /// <summary>
        /// Returns the value as stored (DBNull included); null when there is no such row or field.
        /// </summary>
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            if (rowHandle < 0 || rowHandle >= RowCount || !_Table.Columns.Contains(fieldName)) return null;
            return _DataView[rowHandle][fieldName];
        }

        public DataRow GetDataRow(int rowHandle)
        {
            return rowHandle < 0 || rowHandle >= RowCount ? null : _DataView[rowHandle].Row;
        }

        public void PopulateColumns()
        {
            string focusedField = _FocusedColumn == null ? null : _FocusedColumn.FieldName;
            _Columns.Items.Clear();
            AddColumns();
            _FocusedColumn = _Columns[focusedField] ?? FirstVisibleColumn();
            RebuildGrid();
        }

        public void BestFitColumns()
        {
            dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// Only InColumnPanel is computed, from the header height. DevExpress also fills the hit
        /// row handle, the column and the other In flags, which stay at their defaults here.
        /// </summary>
        public GridHitInfo CalcHitInfo(Point p)
        {
            GridHitInfo info = new GridHitInfo();
            info.InColumnPanel = dataGridView.ColumnHeadersVisible && p.Y < dataGridView.ColumnHeadersHeight;
            return info;
        }

        /// <summary>
        /// Ends the edit of the focused row, so DataTable.Compute and expressions see its values.
        /// </summary>
        public void UpdateCurrentRow()
        {
            if (_FocusedRowHandle >= 0 && _FocusedRowHandle < RowCount) Quietly(_DataView[_FocusedRowHandle].EndEdit);
            dataGridView.Invalidate();
            UpdateFooter();
        }

        /// <summary>
        /// This always opens a plain TextEdit, whatever the column's type or ColumnEdit. DevExpress
        /// opens the column's own in-place editor, such as a spin, combo or date editor.
        /// </summary>
        public void ShowEditor()
        {
            if (_ActiveEditor != null || !CanEdit(_FocusedColumn)) return;
            _ActiveEditor = new TextEdit();
            _ActiveEditor.EditValue = FocusedValue;
            DataGridViewColumn gridColumn = dataGridView.Columns[_FocusedColumn.FieldName];
            if (gridColumn.Visible && _FocusedRowHandle < dataGridView.Rows.Count)
            {
                _ActiveEditor.Bounds = dataGridView.GetCellDisplayRectangle(gridColumn.Index, _FocusedRowHandle, false);
            }
            // Enter and Escape go to the editor, not to the grid's own row navigation.
            _ActiveEditor.InnerTextBox.PreviewKeyDown += delegate(object sender, PreviewKeyDownEventArgs e) { e.IsInputKey |= e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape; };
            _ActiveEditor.InnerTextBox.KeyDown += OnEditorKeyDown;
            _ActiveEditor.Leave += delegate { CloseEditor(); };
            dataGridView.Controls.Add(_ActiveEditor);
            _ActiveEditor.InnerTextBox.Focus();
        }

        /// <summary>
        /// Converts the editor's value to the column type and posts it. True when posted or when there is nothing to
        /// post; false when the value is invalid (the editor shows the old one).
        /// </summary>
        public bool PostEditor()
        {
            if (_ActiveEditor == null) return true;
            if (_Posting) return false;
            _Posting = true;
            try
            {
                TextEdit editor = _ActiveEditor;
                object old = FocusedValue;
                object value;
                bool converted = TryConvert(editor.EditValue, _Table.Columns[_FocusedColumn.FieldName].DataType, out value);
                if (converted && Equals(value, old)) return true;
                if (converted && PostValue(_FocusedRowHandle, _FocusedColumn, value)) return true;
                // On an invalid value this stub puts the old value back into the editor, so
                // CloseEditor leaves the editor open. DevExpress by default keeps the invalid text
                // and shows an error.
                editor.EditValue = old;
                return false;
            }
            finally
            {
                _Posting = false;
            }
        }

        public void CloseEditor()
        {
            if (PostEditor()) HideEditor();
        }

        public void HideEditor()
        {
            if (_ActiveEditor == null) return;
            TextEdit editor = _ActiveEditor;
            _ActiveEditor = null;
            dataGridView.Controls.Remove(editor);
            editor.Dispose();
            dataGridView.Focus();
        }

        internal override void Attach(GridControl control)
        {
            if (dataGridView.Parent == control) return;
            control.Controls.Add(dataGridView);
            control.Controls.Add(footer);
        }

        /// <summary>
        /// Called by GridControl.DataSource before DataSourceChanged.
        /// </summary>
        internal void Bind(DataTable newTable)
        {
            HideEditor();
            _Table = newTable;
            _DataView = newTable == null ? null : new DataView(newTable);
            if (_DataView != null)
            {
                _DataView.RowFilter = _ActiveFilterString;
                // The form also writes quantities straight into the table; the footer follows every change.
                _DataView.ListChanged += delegate { UpdateFooter(); };
            }
            if (_Columns.Count == 0) AddColumns();
            _FocusedRowHandle = RowCount > 0 ? 0 : -1;
            if (_FocusedColumn == null || !_Columns.Items.Contains(_FocusedColumn)) _FocusedColumn = FirstVisibleColumn();
            RebuildGrid();
        }

        internal void AfterBind()
        {
            UpdateFooter();
            if (RowCount > 0 && FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs());
        }

        /// <summary>
        /// One DataGridView column per GridColumn whose field is in the table.
        /// </summary>
        private void RebuildGrid()
        {
            HideEditor();
            Quietly(delegate
            {
                dataGridView.DataSource = null;
                dataGridView.Columns.Clear();
                if (_Table == null) return;
                foreach (GridColumn column in _Columns)
                {
                    DataColumn dataColumn = _Table.Columns[column.FieldName];
                    if (dataColumn == null) continue;
                    DataGridViewColumn gridColumn = dataColumn.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    gridColumn.Name = column.FieldName;
                    gridColumn.DataPropertyName = column.FieldName;
                    // Every column is made unsortable. DevExpress sorts on a header click unless
                    // sorting is turned off in the column options.
                    gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    dataGridView.Columns.Add(gridColumn);
                    ApplyColumn(column, gridColumn);
                }
                dataGridView.DataSource = _DataView;
                MoveCurrentCell();
            });
        }

        internal void UpdateColumn(GridColumn column)
        {
            DataGridViewColumn gridColumn = dataGridView.Columns[column.FieldName];
            if (gridColumn != null) Quietly(() => ApplyColumn(column, gridColumn));
            UpdateFooter();
        }

        private static void ApplyColumn(GridColumn column, DataGridViewColumn gridColumn)
        {
            gridColumn.HeaderText = column.Caption;
            gridColumn.Visible = column.Visible;
            if (column.Width > 0) gridColumn.Width = column.Width;
        }

        private void AddColumns()
        {
            if (_Table == null) return;
            foreach (DataColumn dataColumn in _Table.Columns) _Columns.Items.Add(new GridColumn(this, dataColumn.ColumnName));
        }

        private GridColumn FirstVisibleColumn()
        {
            return _Columns.Items.Find(column => column.Visible);
        }

        private GridColumn ColumnAt(int gridColumnIndex)
        {
            return _Columns[dataGridView.Columns[gridColumnIndex].Name];
        }

        private bool CanEdit(GridColumn column)
        {
            if (!_OptionsBehavior.Editable || column == null || !column.OptionsColumn.AllowEdit || _FocusedRowHandle < 0 || _FocusedRowHandle >= RowCount) return false;
            DataColumn dataColumn = _Table.Columns[column.FieldName];
            return dataColumn != null && !dataColumn.ReadOnly && dataColumn.Expression.Length == 0;
        }

        /// <summary>
        /// Raises ValidatingEditor, stores the value (leaving the row in edit mode, as DevExpress does) and raises
        /// CellValueChanged.
        /// </summary>
        private bool PostValue(int rowHandle, GridColumn column, object value)
        {
            BaseContainerValidateEditorEventArgs e = new BaseContainerValidateEditorEventArgs(value);
            if (ValidatingEditor != null) ValidatingEditor(this, e);
            if (!e.Valid) return false;
            DataRowView row = _DataView[rowHandle];
            Quietly(delegate
            {
                if (!row.IsEdit) row.BeginEdit();
                row[column.FieldName] = e.Value ?? DBNull.Value;
            });
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(rowHandle, column));
            dataGridView.Invalidate();
            UpdateFooter();
            return true;
        }

        private static bool TryConvert(object value, Type type, out object result)
        {
            result = DBNull.Value;
            if (value == null || value is DBNull || Convert.ToString(value).Trim().Length == 0)
            {
                TypeCode code = Type.GetTypeCode(type);
                if (code >= TypeCode.SByte && code <= TypeCode.Decimal) result = Convert.ChangeType(0, type);
                return true;
            }
            try
            {
                result = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }
        }

        private void MoveCurrentCell()
        {
            DataGridViewColumn gridColumn = _FocusedColumn == null ? null : dataGridView.Columns[_FocusedColumn.FieldName];
            if (gridColumn == null || !gridColumn.Visible || _FocusedRowHandle < 0 || _FocusedRowHandle >= dataGridView.Rows.Count) return;
            Quietly(() => dataGridView.CurrentCell = dataGridView[gridColumn.Index, _FocusedRowHandle]);
        }

        private void Quietly(Action action)
        {
            bool old = _Moving;
            _Moving = true;
            try
            {
                action();
            }
            finally
            {
                _Moving = old;
            }
        }

        /// <summary>
        /// Only Sum summaries of visible columns are shown, all joined into one label under the
        /// grid. DevExpress also computes Count, Min, Max, Average and custom summaries and draws
        /// each one under its own column.
        /// </summary>
        private void UpdateFooter()
        {
            footer.Visible = _OptionsView.ShowFooter;
            if (!_OptionsView.ShowFooter || _DataView == null) return;
            List<string> sums = new List<string>();
            foreach (GridColumn column in _Columns)
            {
                if (!column.Visible || column.SummaryItem.SummaryType != SummaryItemType.Sum || !_Table.Columns.Contains(column.FieldName)) continue;
                decimal sum = 0;
                foreach (DataRowView row in _DataView)
                {
                    object value = row[column.FieldName];
                    if (!(value is DBNull)) sum += Convert.ToDecimal(value);
                }
                sums.Add(column.Caption + ": " + sum);
            }
            footer.Text = string.Join("    ", sums);
        }

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = dataGridView.CurrentCell;
            if (_Moving || cell == null) return;
            FocusedRowHandle = cell.RowIndex;
            FocusedColumn = ColumnAt(cell.ColumnIndex);
        }

        /// <summary>
        /// A click on a tick box of an editable column toggles and commits it; a click on another editable cell opens
        /// the editor.
        /// </summary>
        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            FocusedRowHandle = e.RowIndex;
            FocusedColumn = ColumnAt(e.ColumnIndex);
            if (!CanEdit(_FocusedColumn)) return;
            if (_Table.Columns[_FocusedColumn.FieldName].DataType == typeof(bool))
            {
                if (PostValue(e.RowIndex, _FocusedColumn, !true.Equals(FocusedValue))) UpdateCurrentRow();
            }
            else
            {
                ShowEditor();
            }
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar) || _ActiveEditor != null) return;
            ShowEditor();
            if (_ActiveEditor == null) return;
            _ActiveEditor.EditValue = e.KeyChar.ToString();
            _ActiveEditor.InnerTextBox.SelectionStart = 1;
            e.Handled = true;
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CloseEditor();
                int next = _ActiveEditor != null || !_OptionsNavigation.EnterMoveNextColumn ? -1
                    : _Columns.Items.FindIndex(_Columns.Items.IndexOf(_FocusedColumn) + 1, column => column.Visible && dataGridView.Columns.Contains(column.FieldName));
                if (next >= 0) FocusedColumn = _Columns.Items[next];
            }
            else if (e.KeyCode == Keys.Escape) HideEditor();
            else return;
            e.SuppressKeyPress = true;
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= RowCount) return;
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (RowCellStyle != null)
            {
                AppearanceObject appearance = new AppearanceObject();
                RowCellStyle(this, new RowCellStyleEventArgs(e.RowIndex, column, appearance));
                // Only the back colour of the RowCellStyle appearance is applied. The fore colour,
                // font and other appearance settings that DevExpress would use are ignored.
                if (!appearance.BackColor.IsEmpty) e.CellStyle.BackColor = appearance.BackColor;
            }
            if (dataGridView.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) return;

            object value = GetRowCellValue(e.RowIndex, column.FieldName);
            IFormattable formattable = value as IFormattable;
            // Only a Numeric DisplayFormat is applied. DevExpress also formats by DateTime and
            // custom format types.
            string text = column.DisplayFormat.FormatType == FormatType.Numeric && column.DisplayFormat.FormatString.Length > 0 && formattable != null
                ? formattable.ToString(column.DisplayFormat.FormatString, null)
                : Convert.ToString(value);
            if (CustomColumnDisplayText != null)
            {
                CustomColumnDisplayTextEventArgs args = new CustomColumnDisplayTextEventArgs(column, value, text);
                CustomColumnDisplayText(this, args);
                text = args.DisplayText;
            }
            // CellMerge is raised only for a cell whose value equals the cell above, and a merged
            // cell is shown blank instead of as one cell spanning both rows. In DevExpress the
            // handler can also merge cells whose values differ.
            if (_OptionsView.AllowCellMerge && e.RowIndex > 0 && Equals(value, GetRowCellValue(e.RowIndex - 1, column.FieldName)))
            {
                CellMergeEventArgs merge = new CellMergeEventArgs(column, e.RowIndex - 1, e.RowIndex);
                if (CellMerge != null) CellMerge(this, merge);
                if (!merge.Handled || merge.Merge) text = "";
            }
            e.Value = text;
            e.FormattingApplied = true;
        }
    }

    public class GridOptionsBehavior
    {
        public GridOptionsBehavior()
        {
            Editable = true;
        }

        /// <summary>
        /// This is never read here: the editor opens on a click or a key press whatever this holds.
        /// DevExpress uses it to choose the mouse action that opens an editor.
        /// </summary>
        public EditorShowMode EditorShowMode { get; set; }

        public bool Editable { get; set; }
    }

    public class GridOptionsNavigation
    {
        public bool EnterMoveNextColumn { get; set; }
    }

    public class GridOptionsView
    {
        public bool AllowCellMerge { get; set; }

        /// <summary>
        /// ColumnAutoWidth, ShowGroupPanel and ShowFilterPanelMode are never read by this stub, and
        /// the two flags start as false. In DevExpress, ColumnAutoWidth and ShowGroupPanel start as
        /// true.
        /// </summary>
        public bool ColumnAutoWidth { get; set; }

        public bool ShowFooter { get; set; }

        public bool ShowGroupPanel { get; set; }

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsMenu
    {
        /// <summary>
        /// This starts as false and is never read here. In DevExpress it starts as true and turns
        /// on the column header menu.
        /// </summary>
        public bool EnableColumnMenu { get; set; }
    }

    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);

    public class CellMergeEventArgs : EventArgs
    {
        public CellMergeEventArgs(GridColumn column, int rowHandle1, int rowHandle2)
        {
            Column = column;
            RowHandle1 = rowHandle1;
            RowHandle2 = rowHandle2;
        }

        public GridColumn Column { get; private set; }

        public int RowHandle1 { get; private set; }

        public int RowHandle2 { get; private set; }

        public bool Handled { get; set; }

        public bool Merge { get; set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }
}
