// Stand-in for the DevExpress WinForms suite: bar manager, bar items and the popup menu
// (DevExpress.XtraBars). The popup is a small borderless form with one button per item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        private readonly List<BarDockControl> _DockControls = new List<BarDockControl>();
        private readonly BarItems _Items = new BarItems();

        public List<BarDockControl> DockControls
        {
            get { return _DockControls; }
        }

        public BarItems Items
        {
            get { return _Items; }
        }

        public Control Form { get; set; }

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BarItems : List<BarItem>
    {
    }

    public class BarDockControl : Control
    {
    }

    public class BarItem : Component
    {
        public event ItemClickEventHandler ItemClick;

        public string Caption { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public void PerformClick()
        {
            // The arguments carry no item or link in this stub, unlike DevExpress, whose
            // ItemClickEventArgs name the clicked item, so a handler here can tell items apart
            // only by sender.
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs());
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        private readonly List<LinkPersistInfo> _LinksPersistInfo = new List<LinkPersistInfo>();

        public List<LinkPersistInfo> LinksPersistInfo
        {
            get { return _LinksPersistInfo; }
        }

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        public void AddItem(BarItem item)
        {
            _LinksPersistInfo.Add(new LinkPersistInfo(item));
        }

        public void ShowPopup(BarManager manager, Point p)
        {
            // The manager argument is ignored in this stub; the menu opens at p as a screen point,
            // whichever manager is passed.
            ShowPopup(p);
        }

        public void ShowPopup(Point p)
        {
            new PopupMenuForm(_LinksPersistInfo, p).Show();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    internal class PopupMenuForm : Form
    {
        private const int ItemWidth = 140;
        private const int ItemHeight = 26;

        public PopupMenuForm(List<LinkPersistInfo> links, Point location)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Location = location;
            ClientSize = new Size(ItemWidth, Math.Max(1, links.Count) * ItemHeight);
            for (int i = 0; i < links.Count; i++)
            {
                BarItem item = links[i].Item;
                Button button = new Button();
                button.Text = item.Caption;
                button.FlatStyle = FlatStyle.Flat;
                button.TextAlign = ContentAlignment.MiddleLeft;
                button.Bounds = new Rectangle(0, i * ItemHeight, ItemWidth, ItemHeight);
                button.Click += delegate
                {
                    Close();
                    item.PerformClick();
                };
                Controls.Add(button);
            }
            Deactivate += delegate
            {
                if (!IsDisposed) Close();
            };
        }
    }
}
