/*
 * Copies the current editor's selection font into the fields, redraws a sample label on every
 * change, and on Accept writes the name, size and three styles back. Accept looks the editor up
 * again from the workspace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Chuletas.UI
{
    /// <summary>
    /// Font of the selection of the current editor: family, size in points, bold, italic and
    /// underline, with a sample. Accept applies them to the selection.
    /// </summary>
    class FontSelector : KryptonForm
    {
        private readonly DocumentWorkspace _workspace;

        public FontSelector(DocumentWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;

            foreach (FontFamily family in FontFamily.Families)
                fontName.Items.Add(family.Name);

            // Example for the size: a 500-point selection is cut to the spinner's maximum of 400,
            // while 0 leaves the default of 12.
            DocumentEditor editor = workspace.CurrentEditor;
            // Setting the controls raises UpdateSample through the handlers wired in
            // InitializeComponent; the call at the end draws the sample even when no value
            // changed.
            fontName.Text = editor.SelectionFontName;
            // Without a live document the editor knows no size (0) and the dialog keeps its own.
            if (editor.SelectionFontSize > 0)
                fontSize.Value = Math.Min(fontSize.Maximum, editor.SelectionFontSize);
            cBold.Checked = editor.SelectionBold;
            cItalic.Checked = editor.SelectionItalic;
            cUnderline.Checked = editor.SelectionUnderline;
            UpdateSample(this, EventArgs.Empty);
        }

        private void UpdateSample(object sender, EventArgs e)
        {
            // Each unchecked box adds 0, so with all unchecked the style is Regular; bold and
            // italic together give Bold | Italic.
            FontStyle style = (cBold.Checked ? FontStyle.Bold : 0) | (cItalic.Checked ? FontStyle.Italic : 0)
                              | (cUnderline.Checked ? FontStyle.Underline : 0);
            try
            {
                // An empty name falls back to the form's own font family, so the sample still
                // draws.
                sample.Font = new Font(string.IsNullOrEmpty(fontName.Text) ? Font.FontFamily.Name : fontName.Text, (float)fontSize.Value, style);
            }
            catch (ArgumentException)
            {
                // A family that lacks the style keeps the previous sample.
            }
        }

        private void bAccept_Click(object sender, EventArgs e)
        {
            DocumentEditor editor = _workspace.CurrentEditor;
            // A blank name leaves the editor's font family as it was; size and styles are written
            // in every case.
            if (fontName.Text.Trim().Length > 0)
                editor.SelectionFontName = fontName.Text.Trim();
            // The decimal value is truncated to whole points, which lie between the spinner's 1
            // and 400.
            editor.SelectionFontSize = (int)fontSize.Value;
            editor.SelectionBold = cBold.Checked;
            editor.SelectionItalic = cItalic.Checked;
            editor.SelectionUnderline = cUnderline.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontSelector));
            KryptonPanel backPanel = new KryptonPanel();
            KryptonLabel labelFont = new KryptonLabel();
            KryptonLabel labelSize = new KryptonLabel();
            KryptonButton bCancel = new KryptonButton();
            KryptonButton bAccept = new KryptonButton();
            this.fontName = new KryptonComboBox();
            this.fontSize = new KryptonNumericUpDown();
            this.cBold = new KryptonCheckBox();
            this.cItalic = new KryptonCheckBox();
            this.cUnderline = new KryptonCheckBox();
            this.sample = new KryptonLabel();
            backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFont
            // 
            resources.ApplyResources(labelFont, "labelFont");
            labelFont.Name = "labelFont";
            labelFont.Values.Text = resources.GetString("labelFont.Values.Text");
            // 
            // fontName
            // 
            resources.ApplyResources(this.fontName, "fontName");
            this.fontName.Name = "fontName";
            this.fontName.TextChanged += new EventHandler(this.UpdateSample);
            // 
            // labelSize
            // 
            resources.ApplyResources(labelSize, "labelSize");
            labelSize.Name = "labelSize";
            labelSize.Values.Text = resources.GetString("labelSize.Values.Text");
            // 
            // fontSize
            // 
            resources.ApplyResources(this.fontSize, "fontSize");
            this.fontSize.Minimum = 1;
            this.fontSize.Maximum = 400;
            this.fontSize.Value = 12;
            this.fontSize.Name = "fontSize";
            this.fontSize.ValueChanged += new EventHandler(this.UpdateSample);
            // 
            // styles
            // 
            resources.ApplyResources(this.cBold, "cBold");
            this.cBold.Name = "cBold";
            this.cBold.Values.Text = resources.GetString("cBold.Values.Text");
            this.cBold.CheckedChanged += new EventHandler(this.UpdateSample);
            resources.ApplyResources(this.cItalic, "cItalic");
            this.cItalic.Name = "cItalic";
            this.cItalic.Values.Text = resources.GetString("cItalic.Values.Text");
            this.cItalic.CheckedChanged += new EventHandler(this.UpdateSample);
            resources.ApplyResources(this.cUnderline, "cUnderline");
            this.cUnderline.Name = "cUnderline";
            this.cUnderline.Values.Text = resources.GetString("cUnderline.Values.Text");
            this.cUnderline.CheckedChanged += new EventHandler(this.UpdateSample);
            // 
            // sample
            // 
            resources.ApplyResources(this.sample, "sample");
            this.sample.AutoSize = false;
            this.sample.BackColor = Color.White;
            this.sample.BorderStyle = BorderStyle.FixedSingle;
            this.sample.TextAlign = ContentAlignment.MiddleCenter;
            this.sample.Name = "sample";
            this.sample.Values.Text = resources.GetString("sample.Values.Text");
            // 
            // buttons
            // 
            resources.ApplyResources(bAccept, "bAccept");
            bAccept.Name = "bAccept";
            bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            bAccept.Click += new EventHandler(this.bAccept_Click);
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Name = "bCancel";
            bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
            // 
            // backPanel
            // 
            resources.ApplyResources(backPanel, "backPanel");
            backPanel.Name = "backPanel";
            backPanel.Controls.AddRange(new Control[] { labelFont, this.fontName, labelSize, this.fontSize, this.cBold, this.cItalic, this.cUnderline, this.sample, bAccept, bCancel });
            // 
            // FontSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = bAccept;
            this.CancelButton = bCancel;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Controls.Add(backPanel);
            this.Name = "FontSelector";
            backPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private KryptonComboBox fontName;
        private KryptonNumericUpDown fontSize;
        private KryptonCheckBox cBold;
        private KryptonCheckBox cItalic;
        private KryptonCheckBox cUnderline;
        private KryptonLabel sample;
    }
}
