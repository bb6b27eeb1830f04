// Stand-in for the DevExpress WinForms suite: the editors' settings objects
// (DevExpress.XtraEditors.Repository). A change raises Changed so the editor refreshes itself.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;

        internal event EventHandler Changed;

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                OnChanged();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            buttons.Changed += delegate { OnChanged(); };
        }

        public event ButtonPressedEventHandler ButtonClick;

        public EditorButtonCollection Buttons
        {
            get { return buttons; }
        }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set
            {
                textEditStyle = value;
                OnChanged();
            }
        }

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (ButtonClick != null) ButtonClick(sender, e);
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection items = new ComboBoxItemCollection();

        public RepositoryItemComboBox()
        {
            items.Changed += delegate { OnChanged(); };
        }

        public ComboBoxItemCollection Items
        {
            get { return items; }
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private readonly RepositoryItemButtonEdit calendarTimeProperties = new RepositoryItemButtonEdit();

        public RepositoryItemButtonEdit CalendarTimeProperties
        {
            get { return calendarTimeProperties; }
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal increment = 1;
        private decimal maxValue;
        private decimal minValue;

        public decimal Increment
        {
            get { return increment; }
            set
            {
                increment = value;
                OnChanged();
            }
        }

        // MinValue == MaxValue (both 0 by default) means no limits, as in DevExpress.
        public decimal MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                OnChanged();
            }
        }

        public decimal MinValue
        {
            get { return minValue; }
            set
            {
                minValue = value;
                OnChanged();
            }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "";

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                OnChanged();
            }
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private PictureSizeMode sizeMode;

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }

        public string NullText { get; set; }

        public PictureSizeMode SizeMode
        {
            get { return sizeMode; }
            set
            {
                sizeMode = value;
                OnChanged();
            }
        }
    }
}
