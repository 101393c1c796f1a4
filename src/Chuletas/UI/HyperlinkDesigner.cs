/*
 * Shows a hyperlink's address and text in two ribbon text boxes and writes edits back to the link,
 * and a button removes the link while keeping its content. Setting Object keeps the link for the
 * handlers. UpdateControls fills the boxes while a flag stops the TextChanged handlers from
 * writing those same values back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;

namespace Chuletas.UI
{
    /// <summary>Contextual tab of a link: its address and text, and removing the link.</summary>
    internal class HyperlinkDesigner : ContextualDesigner
    {
        private bool _disableUpdates;
        private HtmlHyperlink _link;
        private KryptonRibbonGroupTextBox linkUrl;
        private KryptonRibbonGroupTextBox linkText;

        public HyperlinkDesigner()
        {
            InitializeComponent();
        }

        public override HtmlObject Object
        {
            get { return base.Object; }
            set
            {
                // The cast throws for any object that is not an HtmlHyperlink, so this tab takes
                // links only.
                _link = (HtmlHyperlink)value;
                base.Object = value;
            }
        }

        protected override void UpdateControls()
        {
            _disableUpdates = true;
            try
            {
                linkUrl.Text = _link.Url;
                linkText.Text = _link.Text;
            }
            finally
            {
                // Cleared in finally so that an exception from the link's getters does not leave
                // later user edits ignored.
                _disableUpdates = false;
            }
        }

        private void linkUrl_TextChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates)
                _link.Url = linkUrl.Text;
        }

        private void linkText_TextChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates)
                _link.Text = linkText.Text;
        }

        private void bRemoveLink_Click(object sender, EventArgs e)
        {
            _link.DeleteKeepingContent();
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(HyperlinkDesigner));
            this.linkUrl = new KryptonRibbonGroupTextBox();
            this.linkText = new KryptonRibbonGroupTextBox();
            var groupLink = new KryptonRibbonGroup();
            var linesLink = new KryptonRibbonGroupLines();
            var linkUrlLabel = new KryptonRibbonGroupLabel();
            var linkTextLabel = new KryptonRibbonGroupLabel();
            var tripleLink = new KryptonRibbonGroupTriple();
            var bRemoveLink = new KryptonRibbonGroupButton();
            ((ISupportInitialize)(this.ribbon)).BeginInit();
            this.SuspendLayout();
            this.contextualTab.Groups.AddRange(new KryptonRibbonGroup[] { groupLink });
            resources.ApplyResources(this.contextualTab, "contextualTab");
            this.ribbon.InDesignHelperMode = false;
            this.ribbon.RibbonAppButton.AppButtonVisible = false;
            resources.ApplyResources(this.ribbon, "ribbon");
            groupLink.DialogBoxLauncher = false;
            groupLink.Items.AddRange(new KryptonRibbonGroupContainer[] { linesLink, tripleLink });
            resources.ApplyResources(groupLink, "groupLink");
            linesLink.Items.AddRange(new KryptonRibbonGroupItem[] { linkUrlLabel, this.linkUrl, linkTextLabel, this.linkText });
            resources.ApplyResources(linkUrlLabel, "linkUrlLabel");
            resources.ApplyResources(this.linkUrl, "linkUrl");
            this.linkUrl.MinimumSize = new System.Drawing.Size(200, 0);
            this.linkUrl.TextChanged += new EventHandler(this.linkUrl_TextChanged);
            resources.ApplyResources(linkTextLabel, "linkTextLabel");
            resources.ApplyResources(this.linkText, "linkText");
            this.linkText.MinimumSize = new System.Drawing.Size(200, 0);
            this.linkText.TextChanged += new EventHandler(this.linkText_TextChanged);
            tripleLink.Items.AddRange(new KryptonRibbonGroupItem[] { bRemoveLink });
            bRemoveLink.ImageLarge = global::Chuletas.Properties.Resources.element_remove;
            bRemoveLink.ImageSmall = global::Chuletas.Properties.Resources.element_remove;
            resources.ApplyResources(bRemoveLink, "bRemoveLink");
            bRemoveLink.Click += new EventHandler(this.bRemoveLink_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "HyperlinkDesigner";
            ((ISupportInitialize)(this.ribbon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
