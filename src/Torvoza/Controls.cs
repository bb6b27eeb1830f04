// Torvoza client controls: the base form, the grid control, pickers and their dialogs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Common;
using Torvoza.Fgs.Agent;

namespace Torvoza.Controls
{
    public class Form : System.Windows.Forms.Form
    {
    }

    public class DevGridControl : DevExpress.XtraGrid.GridControl
    {
        /// <summary>
        /// A grid with its own GridView, docked to fill, for the dialogs.
        /// </summary>
        internal static DevGridControl Create(bool editable)
        {
            DevGridControl grid = new DevGridControl();
            GridView view = new GridView();
            view.OptionsBehavior.Editable = editable;
            view.OptionsView.ShowGroupPanel = false;
            grid.MainView = view;
            // The view and the grid have to be linked both ways for the view to display the grid's
            // data.
            view.GridControl = grid;
            grid.Dock = DockStyle.Fill;
            return grid;
        }

        /// <summary>
        /// Shows only the listed fields, under the captions given by position.
        /// </summary>
        internal void ShowFields(string[] fields, string[] captions)
        {
            GridView view = (GridView)MainView;
            // Columns exist only once a DataSource has been bound, so this must run after binding.
            foreach (GridColumn col in view.Columns) col.Visible = Array.IndexOf(fields, col.FieldName) >= 0;
            // The form name "" means Language.xml entries under an empty Form attribute override
            // these captions.
            view.GridViewSetCaption("", fields, captions);
            view.BestFitColumns();
        }
    }

    /// <summary>
    /// A modal pick list: the rows of FilterTable, the FieldList columns under FieldCaptionList, filtered by the text
    /// typed for FilterFieldID; OK gives the focused row as DataRowReturn.
    /// </summary>
    public class SelectForm : System.Windows.Forms.Form
    {
        private readonly Label lblFilter = new Label();
        private readonly TextBox txtFilter = new TextBox();
        private readonly DevGridControl grid = DevGridControl.Create(false);

        public SelectForm()
        {
            Size = new System.Drawing.Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.Height = 30;
            lblFilter.AutoSize = true;
            txtFilter.Name = "txtFilter";
            txtFilter.Width = 200;
            txtFilter.TextChanged += delegate { ApplyFilter(); };
            top.Controls.Add(lblFilter);
            top.Controls.Add(txtFilter);
            grid.DoubleClick += delegate { Choose(); };
            // Docked controls are laid out from the last added to the first, so the top and button
            // panels take their edges first and the Fill grid added first gets the remaining
            // space.
            Controls.Add(grid);
            Controls.Add(top);
            Controls.Add(DialogButtons(this, delegate { Choose(); }));
        }

        public string FilterFieldID { get; set; }
        public string FilterTagID { get; set; }
        public string FilterValueID { get; set; }
        public DataTable FilterTable { get; set; }
        public string[] FieldCaptionList { get; set; }
        public string[] FieldList { get; set; }
        public DataRow DataRowReturn { get; private set; }

        internal GridView View
        {
            get { return (GridView)grid.MainView; }
        }

        protected override void OnLoad(EventArgs e)
        {
            // All the filter properties must be set before the form is shown, because they are
            // read only here.
            lblFilter.Text = FilterTagID;
            grid.DataSource = FilterTable;
            grid.ShowFields(FieldList, FieldCaptionList);
            txtFilter.Text = FilterValueID;
            // Called explicitly because setting Text to the value it already has, such as "" to
            // "", raises no TextChanged.
            ApplyFilter();
            base.OnLoad(e);
        }

        /// <summary>
        /// The OK and Cancel buttons of a dialog, in a panel at its bottom; OK runs ok, which sets the result.
        /// </summary>
        internal static Control DialogButtons(System.Windows.Forms.Form dialog, EventHandler ok)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Bottom;
            // With right-to-left flow, Cancel, added first, sits at the far right and OK sits to
            // its left.
            panel.FlowDirection = FlowDirection.RightToLeft;
            panel.Height = 32;
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            // Cancel closes the dialog on its own through DialogResult. OK has no DialogResult, so
            // the dialog stays open until ok sets one.
            btnCancel.DialogResult = DialogResult.Cancel;
            Button btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "确定";
            btnOK.Click += ok;
            panel.Controls.Add(btnCancel);
            panel.Controls.Add(btnOK);
            // Enter clicks OK and Esc clicks Cancel.
            dialog.AcceptButton = btnOK;
            dialog.CancelButton = btnCancel;
            return panel;
        }

        private void ApplyFilter()
        {
            StringBuilder pattern = new StringBuilder();
            foreach (char c in txtFilter.Text.Trim())
            {
                // A quote is doubled to stay inside the string literal, and *, %, [ and ] are
                // bracketed so they match literally. Typing 50% gives the pattern %50[%]%.
                if (c == '\'') pattern.Append("''");
                else if ("*%[]".IndexOf(c) >= 0) pattern.Append('[').Append(c).Append(']');
                else pattern.Append(c);
            }
            View.ActiveFilterString = pattern.Length == 0 ? ""
                : string.Format("Convert([{0}], 'System.String') LIKE '%{1}%'", FilterFieldID, pattern);
        }

        private void Choose()
        {
            DataRowReturn = View.GetDataRow(View.FocusedRowHandle);
            // With no focused row, for example when the filter leaves the list empty, the dialog
            // stays open.
            if (DataRowReturn != null) DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// A picker of one row of DataSource: the value is ValueMember, the text "value/display".
    /// </summary>
    public class SelectControl : ButtonEdit
    {
        /// <summary>
        /// The current code; the Value setter and SetValue both keep it non-null.
        /// </summary>
        private string _Value = "";
        /// <summary>
        /// The value at the last validation, which IsValueChange compares against.
        /// </summary>
        private string _ValidatedValue = "";

        public DataRow CurrentRow { get; set; }
        public object DataSource { get; set; }
        public string Display { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string Separator { get; set; }
        public string FilterCaption { get; set; }
        public string[] FieldCaptionList { get; set; }
        public string[] FieldList { get; set; }

        public string Value
        {
            get { return _Value; }
            set { _Value = value ?? ""; }
        }

        public void SetValue(object value)
        {
            _Value = ConvertService.ConvertToString(value);
            CurrentRow = null;
            DataTable table = DataSource as DataTable;
            if (table != null && _Value != "")
            {
                foreach (DataRow row in table.Rows)
                {
                    // There is no break, so if several rows share the value, the last one becomes
                    // CurrentRow.
                    if (ConvertService.ConvertToString(row[ValueMember]) == _Value) CurrentRow = row;
                }
            }
            Display = CurrentRow == null ? "" : ConvertService.ConvertToString(CurrentRow[DisplayMember]);
            // With value "W01", Separator "/" and display "Main", the text is "W01/Main". When no
            // row matches, the text is just the code.
            Text = Display == "" ? _Value : _Value + Separator + Display;
        }

        /// <summary>
        /// Whether the value differs from the one it had when the picker was last validated.
        /// </summary>
        public bool IsValueChange()
        {
            return _Value != _ValidatedValue;
        }

        /// <summary>
        /// A typed code (the text before Separator) becomes the value, as a pick does.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            if (IsModified)
            {
                string text = Text.Trim();
                int end = string.IsNullOrEmpty(Separator) ? -1 : text.IndexOf(Separator);
                // Only text the user edited is parsed: "W01/Main" gives "W01". Without a Separator
                // the whole trimmed text is the code.
                SetValue(end < 0 ? text : text.Substring(0, end));
            }
            base.OnValidating(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            _ValidatedValue = _Value;
            base.OnValidated(e);
        }

        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            SelectForm form = new SelectForm();
            form.FilterFieldID = ValueMember;
            form.FilterTagID = FilterCaption;
            form.FilterValueID = "";
            // The picker's DataSource must be a DataTable for the dialog to show rows; the list
            // opens unfiltered and filters on ValueMember.
            form.FilterTable = DataSource as DataTable;
            form.FieldList = FieldList;
            form.FieldCaptionList = FieldCaptionList;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                SetValue(form.DataRowReturn[ValueMember]);
                // Marking the text as modified makes the next validation parse it again. That
                // yields the same value, since SetValue just rebuilt the text, and lets the editor
                // treat the pick as user input.
                IsModified = true;
            }
        }
    }

    /// <summary>
    /// The selection of a multi-select picker: DataSource with a tick column SelColName.
    /// </summary>
    public class MultiSelectProperties
    {
        private DataTable _DataSource;

        internal event EventHandler DataSourceChanged;

        public string SelColName
        {
            // The name is fixed, so every multi-select table uses the same tick column.
            get { return "IsSelect"; }
        }

        public Dictionary<string, string> DataSourceCaptions { get; set; }
        public List<string> VisibleColumns { get; set; }
        public string DisplayFieldName { get; set; }

        public DataTable DataSource
        {
            get { return _DataSource; }
            set
            {
                _DataSource = value;
                if (value != null && !value.Columns.Contains(SelColName))
                {
                    // The column is added to the caller's table itself, not to a copy.
                    value.Columns.Add(SelColName, typeof(bool));
                    foreach (DataRow row in value.Rows) row[SelColName] = false;
                }
                // Raised for null too; an open FormMultiSelect rebinds its grid on this event.
                if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Ticks exactly the rows of data (matched on keyFields); a row not in DataSource is added to it.
        /// </summary>
        public void SetSelectData(DataTable data, object[] keyFields)
        {
            // All ticks are cleared first, so afterwards only rows of data are ticked.
            foreach (DataRow row in _DataSource.Rows) row[SelColName] = false;
            foreach (DataRow selected in data.Rows)
            {
                DataRow found = null;
                foreach (DataRow row in _DataSource.Rows)
                {
                    // Keys are compared as strings, and the keyFields entries must be strings. If
                    // several rows match, the last one is ticked.
                    if (Array.TrueForAll(keyFields, key => ConvertService.ConvertToString(row[(string)key]) == ConvertService.ConvertToString(selected[(string)key]))) found = row;
                }
                if (found == null)
                {
                    found = _DataSource.NewRow();
                    // A row that had to be added gets only its key fields; its other columns stay
                    // DBNull.
                    foreach (string key in keyFields) found[key] = selected[key];
                    _DataSource.Rows.Add(found);
                }
                found[SelColName] = true;
            }
        }

        /// <summary>
        /// The ticked rows (an empty table when there are none), without the tick column when removeSelColumn.
        /// </summary>
        public DataTable GetSelectedDataTable(bool removeSelColumn)
        {
            // Without a DataSource, an empty table with no columns is returned, so callers simply
            // see no rows.
            if (_DataSource == null) return new DataTable();
            DataTable selected = _DataSource.GetDataTableSelectData(SelColName);
            if (removeSelColumn) selected.Columns.Remove(SelColName);
            return selected;
        }
    }

    public class FilterProperties
    {
        /// <summary>
        /// OnLoad of FormMultiSelect casts each item to RegentControl, so only RegentControl items
        /// may be added.
        /// </summary>
        private readonly ArrayList _AlFilterControls = new ArrayList();

        /// <summary>
        /// RegentControl items whose controls the dialog shows above its list.
        /// </summary>
        public ArrayList AlFilterControls
        {
            get { return _AlFilterControls; }
        }
    }

    public class RegentControl
    {
        public RegentControl(System.Windows.Forms.Control control)
        {
            Control = control;
        }

        public System.Windows.Forms.Control Control { get; private set; }
    }

    /// <summary>
    /// The dialog of a multi-select picker: its filter controls and the list of its DataSource with a tick column.
    /// </summary>
    public class FormMultiSelect : System.Windows.Forms.Form
    {
        private readonly ButtonEditMultiSelect _Owner;
        private readonly FlowLayoutPanel filterPanel = new FlowLayoutPanel();
        private readonly DevGridControl grid = DevGridControl.Create(true);

        public FormMultiSelect(ButtonEditMultiSelect owner)
        {
            _Owner = owner;
            FilterProperties = new FilterProperties();
            Size = new System.Drawing.Size(560, 420);
            StartPosition = FormStartPosition.CenterParent;
            filterPanel.Dock = DockStyle.Top;
            filterPanel.AutoSize = true;
            Controls.Add(grid);
            Controls.Add(filterPanel);
            // OK only sets DialogResult; ticks were already edited in place in the owner's
            // DataSource.
            Controls.Add(SelectForm.DialogButtons(this, delegate { DialogResult = DialogResult.OK; }));
        }

        public FilterProperties FilterProperties { get; private set; }

        internal GridView View
        {
            get { return (GridView)grid.MainView; }
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = _Owner.Caption;
            foreach (RegentControl filter in FilterProperties.AlFilterControls) filterPanel.Controls.Add(filter.Control);
            // While the dialog is open, a new list from a filter control rebinds the grid; the
            // handler is removed again on close.
            _Owner.SelectProperties.DataSourceChanged += SelectProperties_DataSourceChanged;
            BindData();
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Ends an open cell edit, saving it, so the last tick clicked is written to the table
            // before the owner reads it.
            View.CloseEditor();
            _Owner.SelectProperties.DataSourceChanged -= SelectProperties_DataSourceChanged;
            base.OnFormClosed(e);
        }

        private void SelectProperties_DataSourceChanged(object sender, EventArgs e)
        {
            BindData();
        }

        private void BindData()
        {
            MultiSelectProperties properties = _Owner.SelectProperties;
            grid.DataSource = properties.DataSource;
            View.PopulateColumns();
            foreach (GridColumn col in View.Columns)
            {
                string caption;
                // A null VisibleColumns shows every column.
                col.Visible = properties.VisibleColumns == null || properties.VisibleColumns.Contains(col.FieldName);
                // Only the tick column can be edited, so the user changes the selection and
                // nothing else.
                col.OptionsColumn.AllowEdit = col.FieldName == properties.SelColName;
                if (properties.DataSourceCaptions != null && properties.DataSourceCaptions.TryGetValue(col.FieldName, out caption)) col.Caption = caption;
            }
            if (View.Columns[properties.SelColName] != null) View.Columns[properties.SelColName].Caption = "选择";
            View.BestFitColumns();
        }
    }

    /// <summary>
    /// A picker of several rows: its last button opens FormMultiSelect; the text lists DisplayFieldName of the ticked rows.
    /// </summary>
    public class ButtonEditMultiSelect : ButtonEdit
    {
        public ButtonEditMultiSelect()
        {
            SelectProperties = new MultiSelectProperties();
            FormMultiSelect = new FormMultiSelect(this);
        }

        public string Caption { get; set; }
        public MultiSelectProperties SelectProperties { get; private set; }
        public FormMultiSelect FormMultiSelect { get; protected set; }

        public void ResetDisplayText()
        {
            List<string> texts = new List<string>();
            foreach (DataRow row in SelectProperties.GetSelectedDataTable(true).Rows)
            {
                texts.Add(ConvertService.ConvertToString(row[SelectProperties.DisplayFieldName]));
            }
            Text = string.Join(",", texts.ToArray());
        }

        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            // Only the last button opens the dialog; other buttons get only the base behaviour.
            if (button.Index == Properties.Buttons.Count - 1) ShowMultiSelect();
        }

        /// <summary>
        /// Shows the dialog; Cancel restores the list and ticks it had before.
        /// </summary>
        protected bool ShowMultiSelect()
        {
            // Ticks are made directly in DataSource, so a copy is kept to undo them. Assigning it
            // back on Cancel raises DataSourceChanged; a null DataSource stays null.
            DataTable before = SelectProperties.DataSource == null ? null : SelectProperties.DataSource.Copy();
            if (FormMultiSelect.ShowDialog(this) != DialogResult.OK)
            {
                SelectProperties.DataSource = before;
                return false;
            }
            // Only OK rebuilds the text and marks the editor modified.
            ResetDisplayText();
            IsModified = true;
            return true;
        }
    }

    public class ButtonEditCheckedMultiSelect : ButtonEditMultiSelect
    {
        /// <summary>
        /// Starts a new dialog, without filter controls.
        /// </summary>
        public void NewMultiFrom()
        {
            // The previous dialog and its filter controls are dropped; any filter control must be
            // added to the new dialog's FilterProperties before it is shown.
            FormMultiSelect = new FormMultiSelect(this);
        }
    }

    /// <summary>
    /// Finds goods by number or name for the goods picker; DataSourceChanged tells the picker the new list.
    /// </summary>
    public class GoodsSelectFilter : UserControl
    {
        private readonly TextBox txtGoods = new TextBox();

        public GoodsSelectFilter()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            Label label = new Label();
            label.Text = "货号/名称";
            label.AutoSize = true;
            txtGoods.Name = "txtGoods";
            txtGoods.Width = 160;
            Button btnFind = new Button();
            btnFind.Name = "btnFind";
            btnFind.Text = "查询";
            // Each search replaces the list with the goods found for the trimmed text and tells
            // listeners about it.
            btnFind.Click += delegate { SetDataSource(Goods.FindGoods(txtGoods.Text.Trim())); };
            panel.Controls.Add(label);
            panel.Controls.Add(txtGoods);
            panel.Controls.Add(btnFind);
            Controls.Add(panel);
            Size = new System.Drawing.Size(400, 30);
        }

        public event EventHandler DataSourceChanged;

        public DataTable DataSource { get; private set; }

        public void CreateEmptyDataSource()
        {
            // Searching with empty text gives the goods columns, and Clone keeps those columns
            // without any rows, so the list starts empty but with its full layout.
            SetDataSource(Goods.FindGoods("").Clone());
        }

        private void SetDataSource(DataTable table)
        {
            DataSource = table;
            // Raised on every replacement, even when the new list equals the old one.
            if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
        }
    }

    public class BeforeFireEventArgs : EventArgs
    {
    }

    public class PopupFormResultEventArgs : EventArgs
    {
    }
}
