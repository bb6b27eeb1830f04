// Stand-in for the DevExpress WinForms suite: editor buttons, item collections, enums and
// event arguments of the editors (DevExpress.XtraEditors.Controls).
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        private bool _Enabled = true;

        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Caption = "";
            Visible = true;
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, SuperToolTip superTip, bool enableImageTransparency)
        {
            // Width, isLeft, imageLocation, image, appearance, tooltips, tag and transparency are
            // ignored in this stub, so every button is a 24-pixel text button docked on the right,
            // unlike DevExpress, which uses them.
            Kind = kind;
            Caption = caption ?? "";
            Visible = visible;
            _Enabled = enabled;
            Shortcut = shortcut;
        }

        public KeyShortcut Shortcut { get; set; }

        public ButtonPredefines Kind { get; set; }

        public string Caption { get; set; }

        public bool Visible { get; set; }

        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
                if (Collection != null) Collection.OnChanged();
            }
        }

        public int Index
        {
            get { return Collection == null ? -1 : Collection.IndexOf(this); }
        }

        internal EditorButtonCollection Collection { get; set; }
    }

    /// <summary>
    /// Tells the owning editor to re-create its buttons whenever a button is added or changed.
    /// </summary>
    public class EditorButtonCollection : Collection<EditorButton>
    {
        internal event EventHandler Changed;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons) Add(button);
        }

        /// <summary>
        /// Only adding raises Changed in this stub; removing or clearing buttons, or changing
        /// Visible, Caption, Kind or Shortcut of one, leaves the editor's buttons as they were
        /// until the next rebuild, unlike DevExpress, which updates them at once.
        /// </summary>
        protected override void InsertItem(int index, EditorButton item)
        {
            item.Collection = this;
            base.InsertItem(index, item);
            OnChanged();
        }

        internal void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public class ComboBoxItemCollection : Collection<object>
    {
        internal event EventHandler Changed;

        public void AddRange(object[] items)
        {
            foreach (object item in items) Add(item);
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public enum ButtonPredefines
    {
        Ellipsis,
        Combo,
        Right
    }

    public enum TextEditStyles
    {
        Standard,
        HideTextEditor
    }

    public enum PictureSizeMode
    {
        Zoom
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value)
        {
            Value = value;
            Valid = true;
        }

        public object Value { get; set; }

        public string ErrorText { get; set; }

        public bool Valid { get; set; }
    }
}
