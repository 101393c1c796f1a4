namespace Chuletas.UI
{
    partial class TextCompression
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentFactory.Krypton.Toolkit.KryptonButton bCancel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextCompression));
            this.loadingPicture = new System.Windows.Forms.PictureBox();
            this.previewWebBrowser = new System.Windows.Forms.WebBrowserEx();
            this.compressedSize = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.compressionLevel = new ComponentFactory.Krypton.Toolkit.KryptonTrackBar();
            this.cJoinWords = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.levelName = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            bCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ComponentFactory.Krypton.Toolkit.KryptonGroup kryptonGroup = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            ComponentFactory.Krypton.Toolkit.KryptonButton bAccept = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ComponentFactory.Krypton.Toolkit.KryptonWrapLabel labelWarning = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelCompressionLevel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelResult = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroup)).BeginInit();
            kryptonGroup.Panel.SuspendLayout();
            kryptonGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicture)).BeginInit();
            this.SuspendLayout();
            // bCancel
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bCancel.Name = "bCancel";
            bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
            bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // kryptonGroup
            resources.ApplyResources(kryptonGroup, "kryptonGroup");
            kryptonGroup.Name = "kryptonGroup";
            kryptonGroup.Panel.Controls.Add(this.loadingPicture);
            kryptonGroup.Panel.Controls.Add(this.previewWebBrowser);
            // loadingPicture
            resources.ApplyResources(this.loadingPicture, "loadingPicture");
            this.loadingPicture.BackColor = System.Drawing.Color.Transparent;
            this.loadingPicture.Image = Chuletas.Properties.Resources.web_wait;
            this.loadingPicture.Name = "loadingPicture";
            this.loadingPicture.TabStop = false;
            // previewWebBrowser
            this.previewWebBrowser.AllowNavigation = false;
            this.previewWebBrowser.AllowWebBrowserDrop = false;
            this.previewWebBrowser.BodyHTML = null;
            resources.ApplyResources(this.previewWebBrowser, "previewWebBrowser");
            this.previewWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.previewWebBrowser.Name = "previewWebBrowser";
            this.previewWebBrowser.ScriptErrorsSuppressed = true;
            // bAccept
            resources.ApplyResources(bAccept, "bAccept");
            bAccept.Name = "bAccept";
            bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            bAccept.Click += new System.EventHandler(this.bAccept_Click);
            // labelWarning
            resources.ApplyResources(labelWarning, "labelWarning");
            labelWarning.ForeColor = System.Drawing.Color.FromArgb(76, 76, 76);
            labelWarning.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            labelWarning.Name = "labelWarning";
            // labelCompressionLevel
            labelCompressionLevel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicPanel;
            resources.ApplyResources(labelCompressionLevel, "labelCompressionLevel");
            labelCompressionLevel.Name = "labelCompressionLevel";
            labelCompressionLevel.Values.Text = resources.GetString("labelCompressionLevel.Values.Text");
            // labelResult
            labelResult.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicPanel;
            resources.ApplyResources(labelResult, "labelResult");
            labelResult.Name = "labelResult";
            labelResult.Values.Text = resources.GetString("labelResult.Values.Text");
            // compressedSize
            resources.ApplyResources(this.compressedSize, "compressedSize");
            this.compressedSize.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.compressedSize.Name = "compressedSize";
            this.compressedSize.Values.Text = resources.GetString("compressedSize.Values.Text");
            // compressionLevel
            this.compressionLevel.BackStyle = (ComponentFactory.Krypton.Toolkit.PaletteBackStyle)34;
            this.compressionLevel.DrawBackground = true;
            this.compressionLevel.LargeChange = 1;
            resources.ApplyResources(this.compressionLevel, "compressionLevel");
            this.compressionLevel.Maximum = 4;
            this.compressionLevel.Name = "compressionLevel";
            this.compressionLevel.TickStyle = System.Windows.Forms.TickStyle.None;
            this.compressionLevel.TrackBarSize = ComponentFactory.Krypton.Toolkit.PaletteTrackBarSize.Large;
            this.compressionLevel.Value = 2;
            this.compressionLevel.VolumeControl = true;
            this.compressionLevel.ValueChanged += new System.EventHandler(this.UpdateCompression);
            // cJoinWords
            resources.ApplyResources(this.cJoinWords, "cJoinWords");
            this.cJoinWords.Name = "cJoinWords";
            this.cJoinWords.Values.Text = resources.GetString("cJoinWords.Values.Text");
            this.cJoinWords.CheckedChanged += new System.EventHandler(this.UpdateCompression);
            // levelName
            resources.ApplyResources(this.levelName, "levelName");
            this.levelName.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
            this.levelName.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            this.levelName.Name = "levelName";
            // TextCompression
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = bCancel;
            this.Controls.Add(kryptonGroup);
            this.Controls.Add(labelResult);
            this.Controls.Add(labelCompressionLevel);
            this.Controls.Add(this.compressedSize);
            this.Controls.Add(this.levelName);
            this.Controls.Add(this.cJoinWords);
            this.Controls.Add(labelWarning);
            this.Controls.Add(this.compressionLevel);
            this.Controls.Add(bAccept);
            this.Controls.Add(bCancel);
            this.Name = "TextCompression";
            this.TitleImage = Chuletas.Properties.Resources.tools_compress;
            this.UseGlass = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TextCompression_FormClosed);
            kryptonGroup.Panel.ResumeLayout(false);
            kryptonGroup.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(kryptonGroup)).EndInit();
            kryptonGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.loadingPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ComponentFactory.Krypton.Toolkit.KryptonTrackBar compressionLevel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cJoinWords;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel levelName;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel compressedSize;
        private System.Windows.Forms.WebBrowserEx previewWebBrowser;
        private System.Windows.Forms.PictureBox loadingPicture;
    }
}
