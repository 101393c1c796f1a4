/*
 * Ties a ribbon tab to one abbreviation. Setting Object keeps it typed, UpdateControls copies its
 * text and title into the two boxes, and user edits in those boxes are written back to it. The
 * remove button calls DeleteKeepingContent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;

namespace Chuletas.UI
{
    /// <summary>Contextual tab of an abbreviation: its text and its meaning (title), and removing it.</summary>
    internal class AbbreviationDesigner : ContextualDesigner
    {
        /// <summary>
        /// True while UpdateControls fills the boxes, so their TextChanged handlers do not write
        /// the same values back.
        /// </summary>
        private bool _disableUpdates;
        private HtmlAbbreviation _abbreviation;
        private KryptonRibbonGroupTextBox abbreviationTitle;
        private KryptonRibbonGroupTextBox abbreviationText;

        public AbbreviationDesigner()
        {
            InitializeComponent();
        }

        public override HtmlObject Object
        {
            get { return base.Object; }
            set
            {
                // Stored before base.Object is set, so UpdateControls reads the new abbreviation
                // if the base setter calls it.
                _abbreviation = (HtmlAbbreviation)value;
                base.Object = value;
            }
        }

        protected override void UpdateControls()
        {
            _disableUpdates = true;
            try
            {
                abbreviationText.Text = _abbreviation.Text;
                abbreviationTitle.Text = _abbreviation.Title;
            }
            finally
            {
                // Reset in finally so a failed read cannot leave later edits ignored.
                _disableUpdates = false;
            }
        }

        private void abbreviationTitle_TextChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates)
                _abbreviation.Title = abbreviationTitle.Text;
        }

        private void abbreviationText_TextChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates)
                _abbreviation.Text = abbreviationText.Text;
        }

        private void bRemoveAbbreviation_Click(object sender, EventArgs e)
        {
            _abbreviation.DeleteKeepingContent();
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AbbreviationDesigner));
            this.abbreviationTitle = new KryptonRibbonGroupTextBox();
            this.abbreviationText = new KryptonRibbonGroupTextBox();
            var groupAbbreviation = new KryptonRibbonGroup();
            var linesAbbreviation = new KryptonRibbonGroupLines();
            var abbreviationTitleLabel = new KryptonRibbonGroupLabel();
            var abbreviationTextLabel = new KryptonRibbonGroupLabel();
            var tripleAbbreviation = new KryptonRibbonGroupTriple();
            var bRemoveAbbreviation = new KryptonRibbonGroupButton();
            ((ISupportInitialize)(this.ribbon)).BeginInit();
            this.SuspendLayout();
            this.contextualTab.Groups.AddRange(new KryptonRibbonGroup[] { groupAbbreviation });
            resources.ApplyResources(this.contextualTab, "contextualTab");
            this.ribbon.InDesignHelperMode = false;
            this.ribbon.RibbonAppButton.AppButtonVisible = false;
            resources.ApplyResources(this.ribbon, "ribbon");
            groupAbbreviation.DialogBoxLauncher = false;
            groupAbbreviation.Items.AddRange(new KryptonRibbonGroupContainer[] { linesAbbreviation, tripleAbbreviation });
            resources.ApplyResources(groupAbbreviation, "groupAbbreviation");
            linesAbbreviation.Items.AddRange(new KryptonRibbonGroupItem[] { abbreviationTextLabel, this.abbreviationText, abbreviationTitleLabel, this.abbreviationTitle });
            resources.ApplyResources(abbreviationTitleLabel, "abbreviationTitleLabel");
            resources.ApplyResources(this.abbreviationTitle, "abbreviationTitle");
            this.abbreviationTitle.MinimumSize = new System.Drawing.Size(200, 0);
            this.abbreviationTitle.TextChanged += new EventHandler(this.abbreviationTitle_TextChanged);
            resources.ApplyResources(abbreviationTextLabel, "abbreviationTextLabel");
            resources.ApplyResources(this.abbreviationText, "abbreviationText");
            this.abbreviationText.MinimumSize = new System.Drawing.Size(200, 0);
            this.abbreviationText.TextChanged += new EventHandler(this.abbreviationText_TextChanged);
            tripleAbbreviation.Items.AddRange(new KryptonRibbonGroupItem[] { bRemoveAbbreviation });
            bRemoveAbbreviation.ImageLarge = global::Chuletas.Properties.Resources.element_remove;
            bRemoveAbbreviation.ImageSmall = global::Chuletas.Properties.Resources.element_remove;
            resources.ApplyResources(bRemoveAbbreviation, "bRemoveAbbreviation");
            bRemoveAbbreviation.Click += new EventHandler(this.bRemoveAbbreviation_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "AbbreviationDesigner";
            ((ISupportInitialize)(this.ribbon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
