/*
 * Searches and replaces text in the workspace's current editor from a docked panel, with the
 * match-case and whole-word boxes applied to each action. Find Next leaves the search to the
 * editor and reports a miss in labelResult. Replace overwrites the selection only when it already
 * equals the search text, then looks for the next match. Replace All passes the body HTML through
 * ReplaceAll, which changes text nodes only, and writes it back only when something matched.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using HtmlAgilityPack;
using MultiLang;

namespace Chuletas.UI
{
    /// <summary>
    /// Find and replace in the current editor: find next, replace the found text, or replace every
    /// match in the text of the body (tags and attributes are left alone).
    /// </summary>
    internal class SearchReplace : DockControl
    {
        public SearchReplace(DocumentWorkspace workspace) : base(workspace)
        {
            InitializeComponent();
        }

        private void bFindNext_Click(object sender, EventArgs e)
        {
            if (findText.Text.Length == 0)
                return;
            bool found = _workspace.CurrentEditor.FindString(findText.Text, cMatchCase.Checked, cWholeWord.Checked, false);
            labelResult.Text = found ? string.Empty : string.Format(ml.ml_string(911, "No se ha encontrado «{0}»."), findText.Text);
        }

        private void bReplace_Click(object sender, EventArgs e)
        {
            DocumentEditor editor = _workspace.CurrentEditor;
            string selected = editor.SelectedText;
            // The comparison follows the match-case box, so a selection that is not a match is
            // never overwritten.
            if (!string.IsNullOrEmpty(selected) && selected.Equals(findText.Text, cMatchCase.Checked ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase))
                editor.SelectedText = replaceText.Text;
            // Searching again after the swap lets repeated clicks step through the matches one at
            // a time.
            bFindNext_Click(sender, e);
        }

        private void bReplaceAll_Click(object sender, EventArgs e)
        {
            if (findText.Text.Length == 0)
                return;
            int count;
            DocumentEditor editor = _workspace.CurrentEditor;
            string html = ReplaceAll(editor.BodyHTML, findText.Text, replaceText.Text, cMatchCase.Checked, cWholeWord.Checked, out count);
            if (count > 0)
                editor.BodyHTML = html;
            labelResult.Text = string.Format(ml.ml_string(912, "Reemplazos hechos: {0}"), count);
        }

        /// <summary>Replaces the matches in the text nodes of an HTML fragment.</summary>
        internal static string ReplaceAll(string html, string find, string replace, bool matchCase, bool wholeWord, out int count)
        {
            string pattern = Regex.Escape(find);
            if (wholeWord)
                pattern = @"(?<!\w)" + pattern + @"(?!\w)";
            Regex regex = new Regex(pattern, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);

            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(html ?? string.Empty);
            count = 0;
            HtmlNodeCollection texts = document.DocumentNode.SelectNodes("//text()");
            if (texts == null)
                return html;
            foreach (HtmlTextNode text in texts)
            {
                // Entities are decoded first, so a search for "&" also finds "&amp;" in the
                // source. The whole node is encoded again after the replacement.
                string plain = HtmlEntity.DeEntitize(text.Text);
                int matches = regex.Matches(plain).Count;
                if (matches == 0)
                    continue;
                count += matches;
                // The evaluator returns replace unchanged, so "$1" in the replacement is inserted
                // as literal text and not treated as a group. Escaping &, < and > keeps the new
                // text from becoming markup.
                text.Text = regex.Replace(plain, m => replace).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
            }
            // When nothing matched, the input string is returned as it was and is not serialised
            // again.
            return count > 0 ? document.DocumentNode.OuterHtml : html;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchReplace));
            KryptonLabel labelFind = new KryptonLabel();
            KryptonLabel labelReplace = new KryptonLabel();
            KryptonButton bFindNext = new KryptonButton();
            KryptonButton bReplace = new KryptonButton();
            KryptonButton bReplaceAll = new KryptonButton();
            this.findText = new KryptonTextBox();
            this.replaceText = new KryptonTextBox();
            this.cMatchCase = new KryptonCheckBox();
            this.cWholeWord = new KryptonCheckBox();
            this.labelResult = new KryptonWrapLabel();
            this.backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFind, findText
            // 
            resources.ApplyResources(labelFind, "labelFind");
            labelFind.Name = "labelFind";
            labelFind.Values.Text = resources.GetString("labelFind.Values.Text");
            resources.ApplyResources(this.findText, "findText");
            this.findText.Name = "findText";
            // 
            // labelReplace, replaceText
            // 
            resources.ApplyResources(labelReplace, "labelReplace");
            labelReplace.Name = "labelReplace";
            labelReplace.Values.Text = resources.GetString("labelReplace.Values.Text");
            resources.ApplyResources(this.replaceText, "replaceText");
            this.replaceText.Name = "replaceText";
            // 
            // options
            // 
            resources.ApplyResources(this.cMatchCase, "cMatchCase");
            this.cMatchCase.Name = "cMatchCase";
            this.cMatchCase.Values.Text = resources.GetString("cMatchCase.Values.Text");
            resources.ApplyResources(this.cWholeWord, "cWholeWord");
            this.cWholeWord.Name = "cWholeWord";
            this.cWholeWord.Values.Text = resources.GetString("cWholeWord.Values.Text");
            // 
            // buttons
            // 
            resources.ApplyResources(bFindNext, "bFindNext");
            bFindNext.Name = "bFindNext";
            bFindNext.Values.Text = resources.GetString("bFindNext.Values.Text");
            bFindNext.Click += new EventHandler(this.bFindNext_Click);
            resources.ApplyResources(bReplace, "bReplace");
            bReplace.Name = "bReplace";
            bReplace.Values.Text = resources.GetString("bReplace.Values.Text");
            bReplace.Click += new EventHandler(this.bReplace_Click);
            resources.ApplyResources(bReplaceAll, "bReplaceAll");
            bReplaceAll.Name = "bReplaceAll";
            bReplaceAll.Values.Text = resources.GetString("bReplaceAll.Values.Text");
            bReplaceAll.Click += new EventHandler(this.bReplaceAll_Click);
            // 
            // labelResult
            // 
            resources.ApplyResources(this.labelResult, "labelResult");
            this.labelResult.Name = "labelResult";
            // 
            // backPanel
            // 
            resources.ApplyResources(this.backPanel, "backPanel");
            this.backPanel.Controls.AddRange(new Control[] { labelFind, this.findText, labelReplace, this.replaceText, this.cMatchCase, this.cWholeWord, bFindNext, bReplace, bReplaceAll, this.labelResult });
            // 
            // SearchReplace
            // 
            resources.ApplyResources(this, "$this");
            this.DockIcon = global::Chuletas.Properties.Resources.edit_replace;
            this.Name = "SearchReplace";
            this.backPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private KryptonTextBox findText;
        private KryptonTextBox replaceText;
        private KryptonCheckBox cMatchCase;
        private KryptonCheckBox cWholeWord;
        private KryptonWrapLabel labelResult;
    }
}
