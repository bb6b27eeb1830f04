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
        private bool _ReadOnly;

        internal event EventHandler Changed;

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Empty here. In DevExpress, BeginInit and EndInit bracket set-up so that property changes
        /// made in between do not each refresh the editor. This stub raises Changed on every set,
        /// even between these calls.
        /// </summary>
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
        private readonly EditorButtonCollection _Buttons = new EditorButtonCollection();
        private TextEditStyles _TextEditStyle;

        public RepositoryItemButtonEdit()
        {
            _Buttons.Changed += delegate { OnChanged(); };
        }

        public event ButtonPressedEventHandler ButtonClick;

        public EditorButtonCollection Buttons
        {
            get { return _Buttons; }
        }

        public TextEditStyles TextEditStyle
        {
            get { return _TextEditStyle; }
            set
            {
                _TextEditStyle = value;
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
        private readonly ComboBoxItemCollection _Items = new ComboBoxItemCollection();

        public RepositoryItemComboBox()
        {
            _Items.Changed += delegate { OnChanged(); };
        }

        public ComboBoxItemCollection Items
        {
            get { return _Items; }
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        /// <summary>
        /// This is a plain button-edit item here, while in DevExpress CalendarTimeProperties is a
        /// RepositoryItemTimeEdit.
        /// </summary>
        private readonly RepositoryItemButtonEdit _CalendarTimeProperties = new RepositoryItemButtonEdit();

        public RepositoryItemButtonEdit CalendarTimeProperties
        {
            get { return _CalendarTimeProperties; }
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal _Increment = 1;
        private decimal _MaxValue;
        private decimal _MinValue;

        public decimal Increment
        {
            get { return _Increment; }
            set
            {
                _Increment = value;
                OnChanged();
            }
        }

        /// <summary>
        /// MinValue == MaxValue (both 0 by default) means no limits, as in DevExpress.
        /// </summary>
        public decimal MaxValue
        {
            get { return _MaxValue; }
            set
            {
                _MaxValue = value;
                OnChanged();
            }
        }

        public decimal MinValue
        {
            get { return _MinValue; }
            set
            {
                _MinValue = value;
                OnChanged();
            }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _Caption = "";

        public string Caption
        {
            get { return _Caption; }
            set
            {
                _Caption = value;
                OnChanged();
            }
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private PictureSizeMode _SizeMode;

        public AppearanceObject Appearance
        {
            get { return _Appearance; }
        }

        public string NullText { get; set; }

        public PictureSizeMode SizeMode
        {
            get { return _SizeMode; }
            set
            {
                _SizeMode = value;
                OnChanged();
            }
        }
    }
}
