/*
 * Hosts documents as pages of a Krypton workspace, tags each page with its document object and
 * raises document-level events instead of page-level ones. Selection changes are filtered through
 * the last reported Tag, so SelectedDocumentChanged fires once per change of document. Closing
 * from a tab's close button or from CloseAllDocuments goes through CloseDocument. There
 * DocumentClosing may cancel; otherwise the page is removed, DocumentClosed is raised and the page
 * is disposed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Workspace;

namespace ComponentFactory.Krypton.Docking
{
    internal delegate void SelectedDocumentChangedHandler(object sender, EventArgs<object> e);

    internal delegate void DocumentClosingHandler(object sender, CancelEventArgs<object> e);

    internal delegate void DocumentClosedHandler(object sender, EventArgs<object> e);

    /// <summary>
    /// Workspace with one page per document; each page's Tag is the document object. Selecting or
    /// adding a page raises SelectedDocumentChanged; a page closes after DocumentClosing, unless a
    /// handler cancels, and DocumentClosed follows.
    /// </summary>
    internal class KryptonDocumentWorkspace : KryptonWorkspace, ISupportInitialize
    {
        /// <summary>
        /// Tag of the last page reported through SelectedDocumentChanged, compared by reference; it
        /// is null before any report and after that page closes.
        /// </summary>
        private object _selectedTag;

        public event SelectedDocumentChangedHandler SelectedDocumentChanged;
        public event DocumentClosingHandler DocumentClosing;
        public event DocumentClosedHandler DocumentClosed;
        public event EventHandler AddNewDocumentClick;

        public bool ShowCloseButtonPerTab
        {
            get { return CloseButtons; }
            set { CloseButtons = value; }
        }

        /// <summary>
        /// Whether a "+" tab is offered to open a new document (raises AddNewDocumentClick).
        /// </summary>
        public bool ShowNewDocumentTab
        {
            get { return _newDocumentButton != null; }
            set
            {
                // Returning early on an unchanged value keeps a second button from being created
                // or a missing one from being disposed.
                if (value == ShowNewDocumentTab)
                    return;

                if (value)
                {
                    _newDocumentButton = new Button { Text = "+", Width = 24, Height = 22, Dock = DockStyle.Top, FlatStyle = FlatStyle.Flat };
                    _newDocumentButton.Click += (sender, e) => { if (AddNewDocumentClick != null) AddNewDocumentClick(this, EventArgs.Empty); };
                    Controls.Add(_newDocumentButton);
                }
                else
                {
                    Controls.Remove(_newDocumentButton);
                    _newDocumentButton.Dispose();
                    _newDocumentButton = null;
                }
            }
        }

        private Button _newDocumentButton;

        public void AddDocument(Control[] controls, object tag)
        {
            // Guid format N gives 32 hex digits without dashes, so each page gets a distinct
            // UniqueName; Text starts empty for the caller to set.
            var page = new KryptonPage { Tag = tag, Text = "", UniqueName = Guid.NewGuid().ToString("N") };
            page.Controls.AddRange(controls);
            AddPage(page);
        }

        public KryptonPage GetPageByTag(object tag)
        {
            // Tag is compared by reference; the result is null when no page holds that document,
            // or the first match when several do.
            return AllPages.FirstOrDefault(page => page.Tag == tag);
        }

        /// <summary>
        /// Closes every page; false as soon as one close is cancelled.
        /// </summary>
        public bool CloseAllDocuments()
        {
            foreach (KryptonPage page in AllPages)
            {
                // Stops at the first cancelled close; pages closed before it stay closed.
                if (!CloseDocument(page))
                    return false;
            }
            return true;
        }

        protected override void OnActivePageChanged(KryptonPage page)
        {
            // Re-activating the page of the document already reported raises nothing.
            if (page.Tag == _selectedTag)
                return;

            _selectedTag = page.Tag;
            if (SelectedDocumentChanged != null)
                SelectedDocumentChanged(this, new EventArgs<object>(page.Tag));
        }

        protected override void OnPageCloseClicked(KryptonPage page)
        {
            CloseDocument(page);
        }

        private bool CloseDocument(KryptonPage page)
        {
            var closing = new CancelEventArgs<object>(false, page.Tag);
            if (DocumentClosing != null)
                DocumentClosing(this, closing);
            if (closing.Cancel)
                return false;

            // Clearing before removal means the next activation raises SelectedDocumentChanged,
            // even for a page with the same Tag.
            if (_selectedTag == page.Tag)
                _selectedTag = null;
            RemovePage(page);
            // DocumentClosed comes after removal but before Dispose, so the Tag passed to handlers
            // is read from a page that is not yet disposed.
            if (DocumentClosed != null)
                DocumentClosed(this, new EventArgs<object>(page.Tag));
            page.Dispose();
            return true;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
