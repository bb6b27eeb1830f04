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
        private readonly GridColumnCollection columns;
        private readonly GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsNavigation optionsNavigation = new GridOptionsNavigation();
        private readonly GridOptionsView optionsView = new GridOptionsView();
        private readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
        private DataTable table;
        private DataView dataView;
        private string activeFilterString = "";
        private int focusedRowHandle = -1;
        private GridColumn focusedColumn;
        private TextEdit activeEditor;
        // moving: the view itself is changing the DataGridView (its current-cell events are not
        // the user's). posting: an editor value is being validated and stored.
        private bool moving;
        private bool posting;

        public GridView()
        {
            columns = new GridColumnCollection();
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
            get { return optionsBehavior; }
        }

        public GridOptionsNavigation OptionsNavigation
        {
            get { return optionsNavigation; }
        }

        public GridOptionsView OptionsView
        {
            get { return optionsView; }
        }

        public GridOptionsMenu OptionsMenu
        {
            get { return optionsMenu; }
        }

        public GridColumnCollection Columns
        {
            get { return columns; }
        }

        public object DataSource
        {
            get { return table; }
        }

        public int RowCount
        {
            get { return dataView == null ? 0 : dataView.Count; }
        }

        public int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set
            {
                if (value == focusedRowHandle) return;
                CloseEditor();
                HideEditor();
                int previous = focusedRowHandle;
                if (previous >= 0 && previous < RowCount) Quietly(dataView[previous].EndEdit);
                focusedRowHandle = value;
                MoveCurrentCell();
                if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs());
            }
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set
            {
                if (value == focusedColumn) return;
                CloseEditor();
                HideEditor();
                focusedColumn = value;
                MoveCurrentCell();
                if (FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(value));
            }
        }

        public object FocusedValue
        {
            get { return focusedColumn == null ? null : GetRowCellValue(focusedRowHandle, focusedColumn.FieldName); }
        }

        // DataView.RowFilter syntax.
        public string ActiveFilterString
        {
            get { return activeFilterString; }
            set
            {
                activeFilterString = value ?? "";
                if (dataView == null) return;
                Quietly(() => dataView.RowFilter = activeFilterString);
                if (focusedRowHandle < 0 || focusedRowHandle >= RowCount) FocusedRowHandle = RowCount > 0 ? 0 : -1;
                MoveCurrentCell();
                UpdateFooter();
            }
        }

        public BaseEdit ActiveEditor
        {
            get { return activeEditor; }
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetRowCellValue(focusedRowHandle, fieldName);
        }

        // Returns the value as stored (DBNull included); null when there is no such row or field.
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            if (rowHandle < 0 || rowHandle >= RowCount || !table.Columns.Contains(fieldName)) return null;
            return dataView[rowHandle][fieldName];
        }

        public DataRow GetDataRow(int rowHandle)
        {
            return rowHandle < 0 || rowHandle >= RowCount ? null : dataView[rowHandle].Row;
        }

        public void PopulateColumns()
        {
            string focusedField = focusedColumn == null ? null : focusedColumn.FieldName;
            columns.Items.Clear();
            AddColumns();
            focusedColumn = columns[focusedField] ?? FirstVisibleColumn();
            RebuildGrid();
        }

        public void BestFitColumns()
        {
            dataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public GridHitInfo CalcHitInfo(Point p)
        {
            GridHitInfo info = new GridHitInfo();
            info.InColumnPanel = dataGridView.ColumnHeadersVisible && p.Y < dataGridView.ColumnHeadersHeight;
            return info;
        }

        // Ends the edit of the focused row, so DataTable.Compute and expressions see its values.
        public void UpdateCurrentRow()
        {
            if (focusedRowHandle >= 0 && focusedRowHandle < RowCount) Quietly(dataView[focusedRowHandle].EndEdit);
            dataGridView.Invalidate();
            UpdateFooter();
        }

        public void ShowEditor()
        {
            if (activeEditor != null || !CanEdit(focusedColumn)) return;
            activeEditor = new TextEdit();
            activeEditor.EditValue = FocusedValue;
            DataGridViewColumn gridColumn = dataGridView.Columns[focusedColumn.FieldName];
            if (gridColumn.Visible && focusedRowHandle < dataGridView.Rows.Count)
            {
                activeEditor.Bounds = dataGridView.GetCellDisplayRectangle(gridColumn.Index, focusedRowHandle, false);
            }
            activeEditor.InnerTextBox.KeyDown += OnEditorKeyDown;
            activeEditor.Leave += delegate { CloseEditor(); };
            dataGridView.Controls.Add(activeEditor);
            activeEditor.InnerTextBox.Focus();
        }

        // Converts the editor's value to the column type and posts it. True when posted or when
        // there is nothing to post; false when the value is invalid (the editor shows the old one).
        public bool PostEditor()
        {
            if (activeEditor == null) return true;
            if (posting) return false;
            posting = true;
            try
            {
                TextEdit editor = activeEditor;
                object old = FocusedValue;
                object value;
                bool converted = TryConvert(editor.EditValue, table.Columns[focusedColumn.FieldName].DataType, out value);
                if (converted && Equals(value, old)) return true;
                if (converted && PostValue(focusedRowHandle, focusedColumn, value)) return true;
                editor.EditValue = old;
                return false;
            }
            finally
            {
                posting = false;
            }
        }

        public void CloseEditor()
        {
            if (PostEditor()) HideEditor();
        }

        public void HideEditor()
        {
            if (activeEditor == null) return;
            TextEdit editor = activeEditor;
            activeEditor = null;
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

        // Called by GridControl.DataSource before DataSourceChanged.
        internal void Bind(DataTable newTable)
        {
            HideEditor();
            table = newTable;
            dataView = newTable == null ? null : new DataView(newTable);
            if (dataView != null)
            {
                dataView.RowFilter = activeFilterString;
                // The form also writes quantities straight into the table; the footer follows every change.
                dataView.ListChanged += delegate { UpdateFooter(); };
            }
            if (columns.Count == 0) AddColumns();
            focusedRowHandle = RowCount > 0 ? 0 : -1;
            if (focusedColumn == null || !columns.Items.Contains(focusedColumn)) focusedColumn = FirstVisibleColumn();
            RebuildGrid();
        }

        internal void AfterBind()
        {
            UpdateFooter();
            if (RowCount > 0 && FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs());
        }

        // One DataGridView column per GridColumn whose field is in the table.
        private void RebuildGrid()
        {
            HideEditor();
            Quietly(delegate
            {
                dataGridView.DataSource = null;
                dataGridView.Columns.Clear();
                if (table == null) return;
                foreach (GridColumn column in columns)
                {
                    DataColumn dataColumn = table.Columns[column.FieldName];
                    if (dataColumn == null) continue;
                    DataGridViewColumn gridColumn = dataColumn.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    gridColumn.Name = column.FieldName;
                    gridColumn.DataPropertyName = column.FieldName;
                    gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    dataGridView.Columns.Add(gridColumn);
                    ApplyColumn(column, gridColumn);
                }
                dataGridView.DataSource = dataView;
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
            if (table == null) return;
            foreach (DataColumn dataColumn in table.Columns) columns.Items.Add(new GridColumn(this, dataColumn.ColumnName));
        }

        private GridColumn FirstVisibleColumn()
        {
            return columns.Items.Find(column => column.Visible);
        }

        private GridColumn ColumnAt(int gridColumnIndex)
        {
            return columns[dataGridView.Columns[gridColumnIndex].Name];
        }

        private bool CanEdit(GridColumn column)
        {
            if (!optionsBehavior.Editable || column == null || !column.OptionsColumn.AllowEdit || focusedRowHandle < 0 || focusedRowHandle >= RowCount) return false;
            DataColumn dataColumn = table.Columns[column.FieldName];
            return dataColumn != null && !dataColumn.ReadOnly && dataColumn.Expression.Length == 0;
        }

        // Raises ValidatingEditor, stores the value (leaving the row in edit mode, as DevExpress
        // does) and raises CellValueChanged.
        private bool PostValue(int rowHandle, GridColumn column, object value)
        {
            BaseContainerValidateEditorEventArgs e = new BaseContainerValidateEditorEventArgs(value);
            if (ValidatingEditor != null) ValidatingEditor(this, e);
            if (!e.Valid) return false;
            DataRowView row = dataView[rowHandle];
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
            DataGridViewColumn gridColumn = focusedColumn == null ? null : dataGridView.Columns[focusedColumn.FieldName];
            if (gridColumn == null || !gridColumn.Visible || focusedRowHandle < 0 || focusedRowHandle >= dataGridView.Rows.Count) return;
            Quietly(() => dataGridView.CurrentCell = dataGridView[gridColumn.Index, focusedRowHandle]);
        }

        private void Quietly(Action action)
        {
            bool old = moving;
            moving = true;
            try
            {
                action();
            }
            finally
            {
                moving = old;
            }
        }

        private void UpdateFooter()
        {
            footer.Visible = optionsView.ShowFooter;
            if (!optionsView.ShowFooter || dataView == null) return;
            List<string> sums = new List<string>();
            foreach (GridColumn column in columns)
            {
                if (!column.Visible || column.SummaryItem.SummaryType != SummaryItemType.Sum || !table.Columns.Contains(column.FieldName)) continue;
                decimal sum = 0;
                foreach (DataRowView row in dataView)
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
            if (moving || cell == null) return;
            FocusedRowHandle = cell.RowIndex;
            FocusedColumn = ColumnAt(cell.ColumnIndex);
        }

        // A click on a tick box of an editable column toggles and commits it; a click on another
        // editable cell opens the editor.
        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            FocusedRowHandle = e.RowIndex;
            FocusedColumn = ColumnAt(e.ColumnIndex);
            if (!CanEdit(focusedColumn)) return;
            if (table.Columns[focusedColumn.FieldName].DataType == typeof(bool))
            {
                if (PostValue(e.RowIndex, focusedColumn, !true.Equals(FocusedValue))) UpdateCurrentRow();
            }
            else
            {
                ShowEditor();
            }
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar) || activeEditor != null) return;
            ShowEditor();
            if (activeEditor == null) return;
            activeEditor.EditValue = e.KeyChar.ToString();
            activeEditor.InnerTextBox.SelectionStart = 1;
            e.Handled = true;
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) CloseEditor();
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
                if (!appearance.BackColor.IsEmpty) e.CellStyle.BackColor = appearance.BackColor;
            }
            if (dataGridView.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) return;

            object value = GetRowCellValue(e.RowIndex, column.FieldName);
            IFormattable formattable = value as IFormattable;
            string text = column.DisplayFormat.FormatType == FormatType.Numeric && column.DisplayFormat.FormatString.Length > 0 && formattable != null
                ? formattable.ToString(column.DisplayFormat.FormatString, null)
                : Convert.ToString(value);
            if (CustomColumnDisplayText != null)
            {
                CustomColumnDisplayTextEventArgs args = new CustomColumnDisplayTextEventArgs(column, value, text);
                CustomColumnDisplayText(this, args);
                text = args.DisplayText;
            }
            if (optionsView.AllowCellMerge && e.RowIndex > 0 && Equals(value, GetRowCellValue(e.RowIndex - 1, column.FieldName)))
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

        public bool ColumnAutoWidth { get; set; }

        public bool ShowFooter { get; set; }

        public bool ShowGroupPanel { get; set; }

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsMenu
    {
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
