// Stand-in replacement for the Krypton toolkit written for this project: dockspaces beside a control and floating windows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Docking
{
    public enum DockingCloseRequest
    {
        None,
        RemovePageAndDispose
    }

    public enum DockingEdge
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>
    /// None of these texts appears anywhere in this stub, which has no page menu, auto-hide or drag
    /// docking; in Krypton they label the commands of a dockspace page's menu.
    /// </summary>
    public class DockingStrings
    {
        public string TextAutoHide { get; set; }
        public string TextClose { get; set; }
        public string TextCloseAllButThis { get; set; }
        public string TextDock { get; set; }
        public string TextFloat { get; set; }
        public string TextHide { get; set; }
        public string TextTabbedDocument { get; set; }
        public string TextWindowLocation { get; set; }
    }

    /// <summary>
    /// Only the page name is carried here. Krypton's CloseRequestEventArgs also has a CloseRequest
    /// that a handler can set, while this stub always falls back to DefaultCloseRequest.
    /// </summary>
    public class CloseRequestEventArgs : EventArgs
    {
        public CloseRequestEventArgs(string uniqueName)
        {
            UniqueName = uniqueName;
        }

        public string UniqueName { get; private set; }
    }

    public class FloatingWindowEventArgs : EventArgs
    {
        public FloatingWindowEventArgs(KryptonFloatingWindow window)
        {
            FloatingWindow = window;
        }

        public KryptonFloatingWindow FloatingWindow { get; private set; }
    }

    public class KryptonFloatingWindow : KryptonForm
    {
        private readonly KryptonNavigator _navigator = new KryptonNavigator { Dock = DockStyle.Fill };

        public KryptonFloatingWindow()
        {
            Controls.Add(_navigator);
            ShowInTaskbar = false;
            Size = new Size(300, 400);
        }

        internal KryptonNavigator Navigator
        {
            get { return _navigator; }
        }

        /// <summary>
        /// Whether the window draws its own frame; frames are always the system's here.
        /// </summary>
        public bool AllowFormChrome { get; set; } = true;
    }

    /// <summary>
    /// Places pages in dockspaces at the edges of a managed control, or in floating windows.
    /// </summary>
    public class KryptonDockingManager : Component
    {
        private readonly Dictionary<string, Control> _controls = new Dictionary<string, Control>();
        private readonly Dictionary<KryptonNavigator, Control> _holders = new Dictionary<KryptonNavigator, Control>();

        public KryptonDockingManager()
        {
            Strings = new DockingStrings();
        }

        public event EventHandler<CloseRequestEventArgs> PageCloseRequest;
        public event EventHandler<FloatingWindowEventArgs> FloatingWindowAdding;

        public DockingCloseRequest DefaultCloseRequest { get; set; }
        public DockingStrings Strings { get; private set; }

        /// <summary>
        /// Every page in a dockspace or a floating window.
        /// </summary>
        public KryptonPage[] Pages
        {
            get { return _holders.Keys.SelectMany(n => n.Pages).ToArray(); }
        }

        /// <summary>
        /// Docks pages at the edges of the control; its path is "Control".
        /// </summary>
        public void ManageControl(Control control)
        {
            _controls["Control"] = control;
        }

        /// <summary>
        /// Floating windows are owned by this form; its path is "Floating".
        /// </summary>
        public void ManageFloating(Form form)
        {
            _controls["Floating"] = form;
        }

        /// <summary>
        /// Returns nothing here, unlike Krypton, whose AddDockspace returns the new dockspace.
        /// Pages placed by this stub cannot be dragged to another dockspace or floated by the user,
        /// which Krypton allows.
        /// </summary>
        public void AddDockspace(string path, DockingEdge edge, KryptonPage[] pages)
        {
            Control control = _controls[path];
            var dock = edge == DockingEdge.Left ? DockStyle.Left : edge == DockingEdge.Right ? DockStyle.Right : edge == DockingEdge.Top ? DockStyle.Top : DockStyle.Bottom;
            KryptonNavigator navigator = _holders.Keys.FirstOrDefault(n => _holders[n].Parent == control && _holders[n].Dock == dock);
            if (navigator == null)
            {
                var space = new Panel { Dock = dock, Width = 260, Height = 200 };
                navigator = NewNavigator();
                space.Controls.Add(navigator);
                var splitter = new Splitter { Dock = dock, Tag = space };
                // Docking runs from the last child to the first: the space takes the edge, the
                // splitter comes next and the filling control gets the rest.
                control.Controls.Add(splitter);
                control.Controls.Add(space);
                _holders[navigator] = space;
            }
            navigator.Pages.AddRange(pages);
            navigator.SelectedPage = pages.LastOrDefault() ?? navigator.SelectedPage;
        }

        /// <summary>
        /// Returns nothing here, where Krypton returns the floating window element.
        /// </summary>
        public void AddFloatingWindow(string path, KryptonPage[] pages)
        {
            var owner = _controls[path] as Form;
            var window = new KryptonFloatingWindow();
            if (FloatingWindowAdding != null) FloatingWindowAdding(this, new FloatingWindowEventArgs(window));
            KryptonNavigator navigator = window.Navigator;
            Hook(navigator);
            _holders[navigator] = window;
            navigator.Pages.AddRange(pages);
            window.Text = pages.Length > 0 ? pages[0].TextTitle ?? pages[0].Text : "";
            window.Show(owner);
        }

        public void RemovePage(KryptonPage page, bool dispose)
        {
            KryptonNavigator navigator = _holders.Keys.FirstOrDefault(n => n.Pages.Contains(page));
            if (navigator != null)
            {
                navigator.Pages.Remove(page);
                if (navigator.Pages.Count == 0) RemoveHolder(navigator);
            }
            if (dispose) page.Dispose();
        }

        private KryptonNavigator NewNavigator()
        {
            var navigator = new KryptonNavigator { Dock = DockStyle.Fill };
            Hook(navigator);
            return navigator;
        }

        private void Hook(KryptonNavigator navigator)
        {
            navigator.CloseButtons = true;
            navigator.CloseClicked += (s, e) =>
            {
                // Pages that do not allow closing ignore the close box.
                if (!e.Page.AllowsClose) return;
                if (PageCloseRequest != null) PageCloseRequest(this, new CloseRequestEventArgs(e.Page.UniqueName));
                if (DefaultCloseRequest == DockingCloseRequest.RemovePageAndDispose) RemovePage(e.Page, true);
            };
        }

        private void RemoveHolder(KryptonNavigator navigator)
        {
            Control holder = _holders[navigator];
            _holders.Remove(navigator);
            var window = holder as Form;
            if (window != null)
            {
                window.Close();
                return;
            }
            Control parent = holder.Parent;
            if (parent != null)
            {
                foreach (Splitter splitter in parent.Controls.OfType<Splitter>().Where(s => s.Tag == holder).ToList())
                {
                    parent.Controls.Remove(splitter);
                    splitter.Dispose();
                }
                parent.Controls.Remove(holder);
            }
            holder.Dispose();
        }
    }
}
