// Stand-in for the DevExpress WinForms suite: appearance, formatting and wait-window helpers
// (DevExpress.Utils), the menu-manager interface and the summary types.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private readonly AppearanceOptions _Options = new AppearanceOptions();

        /// <summary>
        /// Setting BackColor leaves Options.UseBackColor false in this stub, unlike DevExpress,
        /// which turns it on when a color is assigned, so PictureEdit ignores the color until
        /// UseBackColor is set as well.
        /// </summary>
        public Color BackColor { get; set; }

        public AppearanceOptions Options
        {
            get { return _Options; }
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }
    }

    public class SuperToolTip
    {
    }

    public enum EditorShowMode
    {
        Default,
        Click
    }

    public enum FormatType
    {
        None,
        Numeric
    }

    public class FormatInfo
    {
        public FormatInfo()
        {
            FormatString = "";
        }

        public FormatType FormatType { get; set; }

        public string FormatString { get; set; }
    }

    /// <summary>
    /// A small non-modal "please wait" window, shown as soon as it is created.
    /// </summary>
    public class WaitDialogForm : Form
    {
        private readonly Label label = new Label();

        public WaitDialogForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(280, 60);
            Text = "请稍候";
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(label);
            Show();
        }

        public string Caption
        {
            get { return label.Text; }
            set
            {
                label.Text = value;
                Refresh();
            }
        }
    }
}

namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}

namespace DevExpress.Data
{
    public enum SummaryItemType
    {
        None,
        Sum
    }
}
