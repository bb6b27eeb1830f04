// Stand-in for the DevExpress WinForms suite: the editors, buttons, panels, split container and
// message box (DevExpress.XtraEditors). Each editor hosts a real WinForms control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// EditValue is the editor's value; the hosted control only shows it. Changes the user makes in the hosted control
    /// come back through OnUserChange and set IsModified.
    /// </summary>
    public class BaseEdit : UserControl
    {
        private readonly RepositoryItem _Properties;
        private object _EditValue;
        private bool _Updating;

        protected BaseEdit(RepositoryItem properties)
        {
            _Properties = properties;
            properties.Changed += delegate { Sync(); };
        }

        public RepositoryItem Properties
        {
            get { return _Properties; }
        }

        public virtual object EditValue
        {
            get { return _EditValue; }
            set
            {
                if (Equals(_EditValue, value)) return;
                _EditValue = value;
                Quietly(UpdateDisplay);
                OnEditValueChanged();
            }
        }

        public override string Text
        {
            get { return Convert.ToString(EditValue); }
            set { EditValue = value; }
        }

        public bool IsModified { get; set; }

        public bool EnterMoveNextControl { get; set; }

        public IDXMenuManager MenuManager { get; set; }

        public bool AutoSizeInLayoutControl { get; set; }

        protected void Host(Control inner)
        {
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            Sync();
        }

        /// <summary>
        /// With EnterMoveNextControl, Enter moves to the next control as Tab does.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData == Keys.Enter && EnterMoveNextControl ? Keys.Tab : keyData);
        }

        /// <summary>
        /// Once the editor has validated, its changes are no longer modifications, as in DevExpress.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            IsModified = false;
            base.OnValidated(e);
        }

        protected virtual void UpdateProperties()
        {
        }

        protected virtual void UpdateDisplay()
        {
        }

        protected virtual void OnEditValueChanged()
        {
        }

        protected void OnUserChange(object value)
        {
            if (_Updating || Equals(_EditValue, value)) return;
            IsModified = true;
            _EditValue = value;
            OnEditValueChanged();
        }

        private void Sync()
        {
            Quietly(delegate
            {
                UpdateProperties();
                UpdateDisplay();
            });
        }

        /// <summary>
        /// Writes to the hosted control raise its change events; those are not user changes.
        /// </summary>
        private void Quietly(Action action)
        {
            bool old = _Updating;
            _Updating = true;
            try
            {
                action();
            }
            finally
            {
                _Updating = old;
            }
        }
    }

    public class TextEdit : BaseEdit
    {
        private readonly TextBox textBox = new TextBox();

        public TextEdit()
            : this(new RepositoryItemTextEdit())
        {
        }

        protected TextEdit(RepositoryItemTextEdit properties)
            : base(properties)
        {
            textBox.TextChanged += delegate { OnUserChange(textBox.Text); };
            Host(textBox);
        }

        protected internal TextBox InnerTextBox
        {
            get { return textBox; }
        }

        protected override void UpdateProperties()
        {
            textBox.ReadOnly = Properties.ReadOnly;
        }

        protected override void UpdateDisplay()
        {
            textBox.Text = Text;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
            : base(new RepositoryItemTextEdit())
        {
            InnerTextBox.Multiline = true;
            InnerTextBox.ScrollBars = ScrollBars.Vertical;
        }
    }

    public class ButtonEdit : TextEdit
    {
        /// <summary>
        /// Button texts by ButtonPredefines value.
        /// </summary>
        private static readonly string[] Glyphs = { "...", "▼", ">" };

        private readonly List<Button> _Buttons = new List<Button>();

        public ButtonEdit()
            : base(new RepositoryItemButtonEdit())
        {
        }

        public new RepositoryItemButtonEdit Properties
        {
            get { return (RepositoryItemButtonEdit)base.Properties; }
        }

        /// <summary>
        /// ReadOnly blocks typing only; the buttons keep working, as in DevExpress.
        /// </summary>
        public void PerformClick(EditorButton button)
        {
            if (button.Enabled) OnClickButton(button);
        }

        /// <summary>
        /// A button's shortcut key presses it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (EditorButton button in Properties.Buttons)
            {
                if (button.Shortcut == null || button.Shortcut.Key != keyData) continue;
                PerformClick(button);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected virtual void OnClickButton(EditorButton button)
        {
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));
        }

        protected override void UpdateProperties()
        {
            // HideTextEditor only makes the text read-only in this stub, while DevExpress hides
            // the text box and leaves just the buttons.
            InnerTextBox.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
            foreach (Button old in _Buttons)
            {
                Controls.Remove(old);
                old.Dispose();
            }
            _Buttons.Clear();
            // Docking lays out the last added first (rightmost), so they read left to right.
            foreach (EditorButton editorButton in Properties.Buttons)
            {
                if (!editorButton.Visible) continue;
                Button button = new Button();
                button.Text = editorButton.Caption.Length > 0 ? editorButton.Caption : Glyphs[(int)editorButton.Kind];
                button.Width = 24;
                button.Dock = DockStyle.Right;
                button.TabStop = false;
                button.Enabled = editorButton.Enabled;
                button.Click += delegate { PerformClick(editorButton); };
                Controls.Add(button);
                _Buttons.Add(button);
            }
        }
    }

    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox checkBox = new CheckBox();

        public CheckEdit()
            : base(new RepositoryItemCheckEdit())
        {
            checkBox.CheckedChanged += delegate { OnUserChange(checkBox.Checked); };
            EditValue = false;
            Host(checkBox);
        }

        public event EventHandler CheckedChanged;

        public new RepositoryItemCheckEdit Properties
        {
            get { return (RepositoryItemCheckEdit)base.Properties; }
        }

        public bool Checked
        {
            get { return (bool)EditValue; }
            set { EditValue = value; }
        }

        protected override void UpdateProperties()
        {
            checkBox.Text = Properties.Caption;
        }

        protected override void UpdateDisplay()
        {
            checkBox.Checked = Checked;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
        }
    }

    public class SpinEdit : BaseEdit
    {
        private const decimal NoLimit = 1000000000m;

        private readonly NumericUpDown spin = new NumericUpDown();

        public SpinEdit()
            : base(new RepositoryItemSpinEdit())
        {
            spin.DecimalPlaces = 1;
            spin.Minimum = -NoLimit;
            spin.Maximum = NoLimit;
            spin.ValueChanged += delegate { OnUserChange(spin.Value); };
            EditValue = 0m;
            Host(spin);
        }

        public new RepositoryItemSpinEdit Properties
        {
            get { return (RepositoryItemSpinEdit)base.Properties; }
        }

        public decimal Value
        {
            get { return (decimal)EditValue; }
            set { EditValue = value; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                decimal number = value == null || value is DBNull ? spin.Minimum : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                base.EditValue = Clamp(number);
            }
        }

        protected override void UpdateProperties()
        {
            // Equal MinValue and MaxValue mean no limits, as in DevExpress, but this stub still
            // caps the value at plus or minus NoLimit, so setting 2000000000 gives 1000000000
            // through Clamp.
            bool limited = Properties.MinValue != Properties.MaxValue;
            spin.Minimum = limited ? Properties.MinValue : -NoLimit;
            spin.Maximum = limited ? Properties.MaxValue : NoLimit;
            spin.Increment = Properties.Increment;
            spin.ReadOnly = Properties.ReadOnly;
        }

        protected override void UpdateDisplay()
        {
            spin.Value = Clamp(Value);
        }

        private decimal Clamp(decimal number)
        {
            return Math.Min(spin.Maximum, Math.Max(spin.Minimum, number));
        }
    }

    public class DateEdit : BaseEdit
    {
        private readonly DateTimePicker picker = new DateTimePicker();

        public DateEdit()
            : base(new RepositoryItemDateEdit())
        {
            picker.CustomFormat = " ";
            picker.ValueChanged += delegate { OnUserChange(picker.Value.Date); };
            Host(picker);
        }

        public new RepositoryItemDateEdit Properties
        {
            get { return (RepositoryItemDateEdit)base.Properties; }
        }

        /// <summary>
        /// DateTime.MinValue when there is no date, as in DevExpress.
        /// </summary>
        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set { base.EditValue = value == null || value is DBNull ? null : (object)Convert.ToDateTime(value); }
        }

        protected override void UpdateDisplay()
        {
            // A blank custom format shows an empty box for "no date".
            picker.Format = EditValue == null ? DateTimePickerFormat.Custom : DateTimePickerFormat.Short;
            if (EditValue != null) picker.Value = DateTime;
        }
    }

    /// <summary>
    /// The value is kept even when no item matches it (yet); it is selected once the item exists.
    /// </summary>
    public class ComboBoxEdit : BaseEdit
    {
        private readonly ComboBox comboBox = new ComboBox();

        public ComboBoxEdit()
            : base(new RepositoryItemComboBox())
        {
            // The user can only pick a listed item in this stub, while a DevExpress ComboBoxEdit
            // with the standard text style also accepts typed text.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.SelectedIndexChanged += delegate
            {
                if (comboBox.SelectedIndex >= 0) OnUserChange(comboBox.SelectedItem);
            };
            Host(comboBox);
        }

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        protected override void UpdateProperties()
        {
            comboBox.Items.Clear();
            foreach (object item in Properties.Items) comboBox.Items.Add(item);
        }

        protected override void UpdateDisplay()
        {
            comboBox.SelectedIndex = EditValue == null ? -1 : comboBox.Items.IndexOf(EditValue);
        }
    }

    public class PictureEdit : BaseEdit
    {
        private readonly PictureBox pictureBox = new PictureBox();

        public PictureEdit()
            : base(new RepositoryItemPictureEdit())
        {
            Host(pictureBox);
        }

        public new RepositoryItemPictureEdit Properties
        {
            get { return (RepositoryItemPictureEdit)base.Properties; }
        }

        public Image Image
        {
            get { return EditValue as Image; }
            set { EditValue = value; }
        }

        protected override void UpdateProperties()
        {
            // The picture is always zoomed in this stub, whereas a DevExpress PictureEdit follows
            // its Properties.SizeMode.
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            if (Properties.Appearance.Options.UseBackColor) pictureBox.BackColor = Properties.Appearance.BackColor;
        }

        protected override void UpdateDisplay()
        {
            pictureBox.Image = Image;
        }
    }

    public class SimpleButton : Button
    {
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SplitContainerControl : SplitContainer
    {
        private int _PendingPosition = -1;
        private SplitPanelVisibility _PanelVisibility;

        public SplitContainerControl()
        {
            FixedPanel = SplitFixedPanel.Panel1;
        }

        /// <summary>
        /// Horizontal = panels side by side.
        /// </summary>
        public bool Horizontal
        {
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        /// <summary>
        /// Applied once the control is large enough; SplitterDistance throws before that.
        /// </summary>
        public int SplitterPosition
        {
            set
            {
                _PendingPosition = value;
                ApplySplitterPosition();
            }
        }

        public new SplitFixedPanel FixedPanel
        {
            set { base.FixedPanel = (FixedPanel)(int)value; }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get { return _PanelVisibility; }
            set
            {
                _PanelVisibility = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplySplitterPosition();
        }

        private void ApplySplitterPosition()
        {
            int length = Orientation == Orientation.Vertical ? Width : Height;
            if (_PendingPosition < Panel1MinSize || _PendingPosition > length - Panel2MinSize - SplitterWidth) return;
            SplitterDistance = _PendingPosition;
            _PendingPosition = -1;
        }
    }

    public enum SplitFixedPanel
    {
        None,
        Panel1
    }

    public enum SplitPanelVisibility
    {
        Both,
        Panel1,
        Panel2
    }

    public enum ImageLocation
    {
        MiddleCenter
    }

    /// <summary>
    /// Our own modal form rather than System.Windows.Forms.MessageBox, whose text can't be read (by tests) under Mono.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The icon goes nowhere in this stub, so the box shows text and buttons only, unlike
            // DevExpress, which draws the icon beside the text.
            using (XtraMessageBoxForm form = new XtraMessageBoxForm(text, caption, buttons, defaultButton))
            {
                return form.ShowDialog();
            }
        }
    }

    internal class XtraMessageBoxForm : Form
    {
        public XtraMessageBoxForm(string text, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 140);

            Label label = new Label();
            label.Name = "lblMessage";
            label.Text = text;
            label.Dock = DockStyle.Fill;
            label.Padding = new Padding(12);
            label.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(label);

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Bottom;
            panel.Height = 40;
            panel.FlowDirection = FlowDirection.RightToLeft;
            Controls.Add(panel);

            DialogResult[] results = ResultsOf(buttons);
            Button[] created = new Button[results.Length];
            for (int i = results.Length - 1; i >= 0; i--)
            {
                created[i] = new Button();
                created[i].DialogResult = results[i];
                created[i].Text = TextOf(results[i]);
                panel.Controls.Add(created[i]);
                if (results[i] == DialogResult.No) CancelButton = created[i];
            }
            int defaultIndex = defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            AcceptButton = created[Math.Min(defaultIndex, created.Length - 1)];
        }

        private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            // Only YesNo gets its own buttons in this stub; every other value, such as OKCancel or
            // YesNoCancel, gives a single OK, unlike DevExpress, which shows the buttons asked
            // for.
            return buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.Yes, DialogResult.No } : new[] { DialogResult.OK };
        }

        private static string TextOf(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Yes:
                    return "是(&Y)";
                case DialogResult.No:
                    return "否(&N)";
                default:
                    return "确定";
            }
        }
    }
}
