/*
 * Finds text in the current editor and shows the document's outline in a tree, scrolling the
 * selected element into view. The tree is pointed at the current editor on construction and on
 * each DocumentChanged, and that handler is removed when the panel is disposed.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using MultiLang;

namespace Chuletas.UI
{
    /// <summary>
    /// Search panel: finds a text in the current editor and shows the outline of the document
    /// (titles, tables, images, quotes); picking an element of the outline shows it in the editor.
    /// </summary>
    internal class Navigation : DockControl
    {
        public Navigation(DocumentWorkspace workspace) : base(workspace)
        {
            InitializeComponent();
            _workspace.DocumentChanged += new EventHandler(LoadDocument);
            this.Disposed += delegate { _workspace.DocumentChanged -= LoadDocument; };
            LoadDocument(this, EventArgs.Empty);
        }

        private void LoadDocument(object sender, EventArgs e)
        {
            tree.Editor = _workspace.CurrentEditor;
        }

        private void bFind_Click(object sender, EventArgs e)
        {
            // Empty text or no open editor does nothing and leaves the previous result message
            // showing.
            if (searchText.Text.Length == 0 || _workspace.CurrentEditor == null)
                return;
            // The three false flags go to FindString as they stand. A miss names the searched text
            // in the label, and a hit clears it.
            bool found = _workspace.CurrentEditor.FindString(searchText.Text, false, false, false);
            labelResult.Text = found ? string.Empty : string.Format(ml.ml_string(911, "No se ha encontrado «{0}»."), searchText.Text);
        }

        private void tree_ElementSelected(object sender, EventArgs<HtmlElement> e)
        {
            if (e.Data != null)
                e.Data.ScrollIntoView(true);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Navigation));
            this.searchText = new KryptonTextBox();
            this.bFind = new KryptonButton();
            this.labelResult = new KryptonWrapLabel();
            this.tree = new DocumentTreeView();
            this.backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // searchText
            // 
            resources.ApplyResources(this.searchText, "searchText");
            this.searchText.Name = "searchText";
            // 
            // bFind
            // 
            resources.ApplyResources(this.bFind, "bFind");
            this.bFind.Name = "bFind";
            this.bFind.Values.Text = resources.GetString("bFind.Values.Text");
            this.bFind.Click += new EventHandler(this.bFind_Click);
            // 
            // labelResult
            // 
            resources.ApplyResources(this.labelResult, "labelResult");
            this.labelResult.Name = "labelResult";
            // 
            // tree
            // 
            resources.ApplyResources(this.tree, "tree");
            this.tree.Name = "tree";
            this.tree.ElementSelected += new ElementSelectedHandler(this.tree_ElementSelected);
            // 
            // backPanel
            // 
            resources.ApplyResources(this.backPanel, "backPanel");
            this.backPanel.Controls.AddRange(new Control[] { this.searchText, this.bFind, this.labelResult, this.tree });
            // 
            // Navigation
            // 
            resources.ApplyResources(this, "$this");
            this.DockIcon = global::Chuletas.Properties.Resources.edit_find;
            this.Name = "Navigation";
            this.backPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private KryptonTextBox searchText;
        private KryptonButton bFind;
        private KryptonWrapLabel labelResult;
        private DocumentTreeView tree;
    }
}
