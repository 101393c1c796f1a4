/*
 * Inserts a keyword as bold, coloured HTML at the editor's selection and adds it to the current
 * document's comma-separated Tags. Those tags are listed so that one can be picked and written
 * again. The list is reloaded on each DocumentChanged and after a new tag is added. The handler is
 * removed on Disposed so the workspace stops calling a disposed panel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Chuletas.UI
{
    /// <summary>
    /// Keyword panel: writes a keyword into the text in bold and in its colour, and adds it to the
    /// document's keywords (Tags). The document's keywords are listed to be written again.
    /// </summary>
    internal class Keyword : DockControl
    {
        public Keyword(DocumentWorkspace workspace) : base(workspace)
        {
            InitializeComponent();
            _workspace.DocumentChanged += new EventHandler(LoadKeywords);
            this.Disposed += delegate { _workspace.DocumentChanged -= LoadKeywords; };
            LoadKeywords(this, EventArgs.Empty);
        }

        private static string[] SplitTags(string tags)
        {
            // Trims each entry and drops empty ones: "a, ,b " gives a and b, and null gives none.
            return (tags ?? string.Empty).Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToArray();
        }

        private void LoadKeywords(object sender, EventArgs e)
        {
            keywordList.Items.Clear();
            if (_workspace.CurrentDocument != null)
                keywordList.Items.AddRange(SplitTags(_workspace.CurrentDocument.Tags));
        }

        private void keywordList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (keywordList.SelectedItem != null)
                keywordText.Text = (string)keywordList.SelectedItem;
        }

        private void bInsert_Click(object sender, EventArgs e)
        {
            string keyword = keywordText.Text.Trim();
            if (keyword.Length == 0)
                return;

            Color color = bColor.SelectedColor;
            // The colour becomes six hex digits, so the default 192,0,0 gives #C00000. The & is
            // escaped first so the &lt; and &gt; entities are not escaped twice.
            _workspace.CurrentEditor.SelectedHTML = string.Format("<b style=\"color:#{0:X2}{1:X2}{2:X2}\">{3}</b>",
                color.R, color.G, color.B, keyword.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));

            Document document = _workspace.CurrentDocument;
            string[] tags = SplitTags(document.Tags);
            // The check ignores case, so a tag already there in other letter case is not added
            // again. The tags are rejoined with ", ".
            if (!tags.Contains(keyword, StringComparer.CurrentCultureIgnoreCase))
            {
                document.Tags = string.Join(", ", tags.Concat(new[] { keyword }));
                LoadKeywords(this, EventArgs.Empty);
            }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Keyword));
            KryptonLabel labelKeyword = new KryptonLabel();
            KryptonLabel labelKeywords = new KryptonLabel();
            KryptonButton bInsert = new KryptonButton();
            this.keywordText = new KryptonTextBox();
            this.bColor = new KryptonColorButton();
            this.keywordList = new KryptonListBox();
            this.backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelKeyword, keywordText
            // 
            resources.ApplyResources(labelKeyword, "labelKeyword");
            labelKeyword.Name = "labelKeyword";
            labelKeyword.Values.Text = resources.GetString("labelKeyword.Values.Text");
            resources.ApplyResources(this.keywordText, "keywordText");
            this.keywordText.Name = "keywordText";
            // 
            // bColor
            // 
            resources.ApplyResources(this.bColor, "bColor");
            this.bColor.Name = "bColor";
            this.bColor.SelectedColor = Color.FromArgb(192, 0, 0);
            this.bColor.Values.Text = resources.GetString("bColor.Values.Text");
            // 
            // bInsert
            // 
            resources.ApplyResources(bInsert, "bInsert");
            bInsert.Name = "bInsert";
            bInsert.Values.Text = resources.GetString("bInsert.Values.Text");
            bInsert.Click += new EventHandler(this.bInsert_Click);
            // 
            // labelKeywords, keywordList
            // 
            resources.ApplyResources(labelKeywords, "labelKeywords");
            labelKeywords.Name = "labelKeywords";
            labelKeywords.Values.Text = resources.GetString("labelKeywords.Values.Text");
            resources.ApplyResources(this.keywordList, "keywordList");
            this.keywordList.Name = "keywordList";
            this.keywordList.SelectedIndexChanged += new EventHandler(this.keywordList_SelectedIndexChanged);
            // 
            // backPanel
            // 
            resources.ApplyResources(this.backPanel, "backPanel");
            this.backPanel.Controls.AddRange(new Control[] { labelKeyword, this.keywordText, this.bColor, bInsert, labelKeywords, this.keywordList });
            // 
            // Keyword
            // 
            resources.ApplyResources(this, "$this");
            this.DockIcon = global::Chuletas.Properties.Resources.insert_keyword;
            this.Name = "Keyword";
            this.backPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private KryptonTextBox keywordText;
        private KryptonColorButton bColor;
        private KryptonListBox keywordList;
    }
}
