// Stand-in for the DevExpress WinForms suite: the tab control (DevExpress.XtraTab). A strip of
// header buttons over a page area; only the selected page is visible.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel header = new FlowLayoutPanel();
        private readonly Panel pageArea = new Panel();
        private readonly XtraTabPageCollection _TabPages;
        private XtraTabPage _SelectedTabPage;

        public XtraTabControl()
        {
            _TabPages = new XtraTabPageCollection(this);
            pageArea.Dock = DockStyle.Fill;
            header.Dock = DockStyle.Top;
            header.Height = 26;
            Controls.Add(pageArea);
            Controls.Add(header);
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public event TabPageChangingEventHandler SelectedPageChanging;

        public XtraTabPageCollection TabPages
        {
            get { return _TabPages; }
        }

        /// <summary>
        /// Events are raised only when there was a selected page before; setting the page that is already selected does
        /// nothing.
        /// </summary>
        public XtraTabPage SelectedTabPage
        {
            get { return _SelectedTabPage; }
            set
            {
                XtraTabPage previous = _SelectedTabPage;
                if (value == previous) return;
                if (previous != null && SelectedPageChanging != null)
                {
                    // The event arguments here carry only the previous page, while the DevExpress
                    // arguments also carry the newly selected page as Page.
                    TabPageChangingEventArgs e = new TabPageChangingEventArgs(previous);
                    SelectedPageChanging(this, e);
                    if (e.Cancel) return;
                }
                _SelectedTabPage = value;
                ShowSelected();
                if (previous != null && SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(previous));
            }
        }

        public int SelectedTabPageIndex
        {
            get { return _TabPages.IndexOf(_SelectedTabPage); }
            set
            {
                if (value >= 0 && value < _TabPages.Count) SelectedTabPage = _TabPages[value];
            }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, whereas the DevExpress control holds back
        /// its updates between the two calls.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void AddPage(XtraTabPage page)
        {
            Button button = new Button();
            button.AutoSize = true;
            button.FlatStyle = FlatStyle.Flat;
            button.Text = page.Text;
            button.Click += delegate { SelectedTabPage = page; };
            page.TextChanged += delegate { button.Text = page.Text; };
            header.Controls.Add(button);
            page.Dock = DockStyle.Fill;
            pageArea.Controls.Add(page);
            if (_SelectedTabPage == null) _SelectedTabPage = page;
            ShowSelected();
        }

        private void ShowSelected()
        {
            for (int i = 0; i < _TabPages.Count; i++)
            {
                bool selected = _TabPages[i] == _SelectedTabPage;
                _TabPages[i].Visible = selected;
                header.Controls[i].BackColor = selected ? SystemColors.Window : SystemColors.Control;
            }
        }
    }

    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        private readonly XtraTabControl _Owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            _Owner = owner;
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages) Add(page);
        }

        /// <summary>
        /// Only adding pages is mirrored in the control: removing or replacing a page here leaves
        /// its header button and page in place, whereas DevExpress takes a removed page out of the
        /// control.
        /// </summary>
        protected override void InsertItem(int index, XtraTabPage item)
        {
            base.InsertItem(index, item);
            _Owner.AddPage(item);
        }
    }

    public class XtraTabPage : Panel
    {
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage)
        {
            PrevPage = prevPage;
        }

        public XtraTabPage PrevPage { get; private set; }
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage)
            : base(prevPage)
        {
        }

        public bool Cancel { get; set; }
    }
}
