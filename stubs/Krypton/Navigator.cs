// Stand-in replacement for the Krypton toolkit written for this project: pages and a tab navigator.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
    [Flags]
    public enum KryptonPageFlags
    {
        DockingAllowClose = 0x0800
    }

    public enum MapKryptonPageImage
    {
        None,
        Small
    }

    public enum CloseButtonAction
    {
        None,
        RemovePageAndDispose
    }

    public enum ButtonDisplay
    {
        Hide,
        Show
    }

    public enum ContextButtonAction
    {
        None
    }

    public enum NavigatorMode
    {
        BarRibbonTabGroup,
        BarRibbonTabOnly
    }

    /// <summary>
    /// A page of a navigator, workspace cell, dockspace or floating window.
    /// </summary>
    public class KryptonPage : Panel, ISupportInitialize
    {
        private string _textTitle;
        private Image _imageSmall;

        public KryptonPage()
        {
            Flags = -1;
        }

        /// <summary>
        /// Raised when the page's caption or image changes, so its tab can follow.
        /// </summary>
        internal event EventHandler LookChanged;

        public string UniqueName { get; set; }
        public string ToolTipTitle { get; set; }
        public Size AutoHiddenSlideSize { get; set; }
        public int Flags { get; set; }
        public bool LastVisibleSet { get; set; }

        public string TextTitle
        {
            get { return _textTitle; }
            set
            {
                _textTitle = value;
                OnLookChanged();
            }
        }

        public Image ImageSmall
        {
            get { return _imageSmall; }
            set
            {
                _imageSmall = value;
                OnLookChanged();
            }
        }

        public void ClearFlags(KryptonPageFlags flags)
        {
            Flags &= ~(int)flags;
        }

        internal bool AllowsClose
        {
            get { return (Flags & (int)KryptonPageFlags.DockingAllowClose) != 0; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnLookChanged();
        }

        private void OnLookChanged()
        {
            if (LookChanged != null) LookChanged(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class NavigatorBar
    {
        private readonly KryptonNavigator _owner;

        internal NavigatorBar(KryptonNavigator owner)
        {
            _owner = owner;
        }

        public int BarFirstItemInset
        {
            get { return _owner.Strip.Padding.Left; }
            set { _owner.Strip.Padding = new Padding(value, 0, _owner.Strip.Padding.Right, 0); }
        }

        public int BarLastItemInset
        {
            get { return _owner.Strip.Padding.Right; }
            set { _owner.Strip.Padding = new Padding(_owner.Strip.Padding.Left, 0, value, 0); }
        }

        /// <summary>
        /// Stored only, so tabs here always show ImageSmall; in Krypton this mapping picks which
        /// page image, if any, a tab shows.
        /// </summary>
        public MapKryptonPageImage BarMapImage { get; set; }

        /// <summary>
        /// Only top and bottom are kept, so Left or Right ends up as Top, unlike Krypton, which can
        /// also place the bar at the left or right.
        /// </summary>
        public VisualOrientation BarOrientation
        {
            get { return _owner.Strip.Dock == DockStyle.Bottom ? VisualOrientation.Bottom : VisualOrientation.Top; }
            set { _owner.Strip.Dock = value == VisualOrientation.Bottom ? DockStyle.Bottom : DockStyle.Top; }
        }

        public RelativePositionAlign ItemAlignment
        {
            get { return _owner.Strip.FlowDirection == FlowDirection.RightToLeft ? RelativePositionAlign.Far : RelativePositionAlign.Near; }
            set { _owner.Strip.FlowDirection = value == RelativePositionAlign.Far ? FlowDirection.RightToLeft : FlowDirection.LeftToRight; }
        }
    }

    /// <summary>
    /// Every property here is stored but never read. The close box shows only when the docking
    /// manager turns CloseButtons on, unlike Krypton, where these settings drive the navigator's
    /// buttons and shortcuts.
    /// </summary>
    public class NavigatorButton
    {
        public CloseButtonAction CloseButtonAction { get; set; }
        public ButtonDisplay CloseButtonDisplay { get; set; }
        public ButtonDisplay ContextButtonDisplay { get; set; }
        public ContextButtonAction ContextButtonAction { get; set; }
        public Keys CloseButtonShortcut { get; set; }
        public Keys ContextButtonShortcut { get; set; }
        public Keys NextButtonShortcut { get; set; }
        public Keys PreviousButtonShortcut { get; set; }
    }

    public class NavigatorToolTips
    {
        public bool AllowPageToolTips { get; set; }
        public MapKryptonPageImage MapImage { get; set; }
    }

    /// <summary>
    /// A strip of page tabs over (or under) the selected page.
    /// </summary>
    public class KryptonNavigator : Panel, ISupportInitialize
    {
        private readonly Panel _content = new Panel { Dock = DockStyle.Fill };
        private KryptonPage _selected;
        private NavigatorMode _mode = NavigatorMode.BarRibbonTabGroup;
        private bool _closeButtons;

        public KryptonNavigator()
        {
            Strip = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 26, WrapContents = false, BackColor = Color.Transparent };
            Controls.Add(_content);
            Controls.Add(Strip);
            Bar = new NavigatorBar(this);
            Button = new NavigatorButton();
            ToolTips = new NavigatorToolTips();
            StateCommon = new PaletteState(this);
            Pages = new KryptonList<KryptonPage>(PageAdded, PageRemoved);
        }

        public event EventHandler SelectedPageChanged;

        /// <summary>
        /// Raised when the close box of a page's tab is clicked.
        /// </summary>
        internal event EventHandler<PageEventArgs> CloseClicked;

        internal FlowLayoutPanel Strip { get; private set; }

        public NavigatorBar Bar { get; private set; }
        public NavigatorButton Button { get; private set; }
        public NavigatorToolTips ToolTips { get; private set; }
        public PaletteState StateCommon { get; private set; }
        public KryptonList<KryptonPage> Pages { get; private set; }
        /// <summary>
        /// Stored only; tabs cannot be dragged to a new place here, unlike Krypton.
        /// </summary>
        public bool AllowPageReorder { get; set; }

        public NavigatorMode NavigatorMode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                // Tabs only: the navigator is just its strip; the pages are not shown.
                _content.Visible = value != NavigatorMode.BarRibbonTabOnly;
                if (!_content.Visible && (Dock == DockStyle.Top || Dock == DockStyle.Bottom)) Height = Strip.Height;
            }
        }

        internal bool CloseButtons
        {
            get { return _closeButtons; }
            set
            {
                _closeButtons = value;
                foreach (KryptonPage page in Pages) UpdateTab(page);
            }
        }

        public KryptonPage SelectedPage
        {
            get { return _selected; }
            set
            {
                if (_selected == value || value != null && !Pages.Contains(value)) return;
                _selected = value;
                _content.SuspendLayout();
                foreach (KryptonPage page in Pages)
                {
                    page.Visible = page == value;
                    UpdateTab(page);
                }
                _content.ResumeLayout(true);
                if (SelectedPageChanged != null) SelectedPageChanged(this, EventArgs.Empty);
            }
        }

        public int SelectedIndex
        {
            get { return _selected == null ? -1 : Pages.IndexOf(_selected); }
            set { SelectedPage = value >= 0 && value < Pages.Count ? Pages[value] : null; }
        }

        private Control TabOf(KryptonPage page)
        {
            return Strip.Controls.Cast<Control>().FirstOrDefault(c => c.Tag == page);
        }

        private void PageAdded(KryptonPage page)
        {
            var tab = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Tag = page, Margin = new Padding(1, 2, 1, 0) };
            var title = new Button { AutoSize = true, FlatStyle = FlatStyle.Flat, Margin = Padding.Empty, TextImageRelation = TextImageRelation.ImageBeforeText };
            title.FlatAppearance.BorderSize = 0;
            title.Click += delegate { SelectedPage = page; };
            var close = new Button { Width = 18, Height = 18, FlatStyle = FlatStyle.Flat, Margin = new Padding(0, 3, 2, 0), TabStop = false };
            close.FlatAppearance.BorderSize = 0;
            close.Paint += (s, e) =>
            {
                using (var pen = new Pen(Color.DimGray, 2))
                {
                    e.Graphics.DrawLine(pen, 5, 5, 12, 12);
                    e.Graphics.DrawLine(pen, 12, 5, 5, 12);
                }
            };
            close.Click += delegate { if (CloseClicked != null) CloseClicked(this, new PageEventArgs(page)); };
            tab.Controls.Add(title);
            tab.Controls.Add(close);
            Strip.Controls.Add(tab);
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            _content.Controls.Add(page);
            page.LookChanged += PageLookChanged;
            UpdateTab(page);
            if (_selected == null) SelectedPage = page;
        }

        private void PageRemoved(KryptonPage page)
        {
            page.LookChanged -= PageLookChanged;
            Control tab = TabOf(page);
            if (tab != null)
            {
                Strip.Controls.Remove(tab);
                tab.Dispose();
            }
            _content.Controls.Remove(page);
            if (_selected == page)
            {
                _selected = null;
                SelectedPage = Pages.FirstOrDefault();
                if (Pages.Count == 0 && SelectedPageChanged != null) SelectedPageChanged(this, EventArgs.Empty);
            }
        }

        private void PageLookChanged(object sender, EventArgs e)
        {
            UpdateTab((KryptonPage)sender);
        }

        private void UpdateTab(KryptonPage page)
        {
            Control tab = TabOf(page);
            if (tab == null) return;
            var title = (Button)tab.Controls[0];
            title.Text = page.Text;
            title.Image = page.ImageSmall;
            title.Font = new Font(Font, page == _selected ? FontStyle.Bold : FontStyle.Regular);
            tab.BackColor = page == _selected ? Color.White : Color.Transparent;
            tab.Controls[1].Visible = _closeButtons && page.AllowsClose;
            RibbonTip.Tips.SetToolTip(title, ToolTips.AllowPageToolTips ? page.ToolTipTitle : null);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    internal class PageEventArgs : EventArgs
    {
        public PageEventArgs(KryptonPage page)
        {
            Page = page;
        }

        public KryptonPage Page { get; private set; }
    }

    internal static class RibbonTip
    {
        public static readonly ToolTip Tips = new ToolTip();
    }
}
