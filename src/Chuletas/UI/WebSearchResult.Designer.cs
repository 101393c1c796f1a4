using ComponentFactory.Krypton.Toolkit;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Chuletas.UI
{
    partial class WebSearchResult
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentFactory.Krypton.Toolkit.KryptonLinkLabel download;
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(WebSearchResult));
            this.titleLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.summaryLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.openWebVersion = new ComponentFactory.Krypton.Toolkit.KryptonUrlLinkLabel();
            download = new ComponentFactory.Krypton.Toolkit.KryptonLinkLabel();
            this.SuspendLayout();
            // 
            // download
            // 
            resources.ApplyResources(download, "download");
            download.Name = "download";
            download.Values.Text = resources.GetString("download.Values.Text");
            download.LinkClicked += new EventHandler(this.DownloadDocument_Click);
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.AutoEllipsis = true;
            this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.titleLabel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalPanel;
            this.titleLabel.Name = "titleLabel";
            // 
            // summaryLabel
            // 
            resources.ApplyResources(this.summaryLabel, "summaryLabel");
            this.summaryLabel.AutoEllipsis = true;
            this.summaryLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.summaryLabel.Name = "summaryLabel";
            // 
            // openWebVersion
            // 
            resources.ApplyResources(this.openWebVersion, "openWebVersion");
            this.openWebVersion.Name = "openWebVersion";
            this.openWebVersion.ShowIcon = true;
            this.openWebVersion.Url = null;
            // 
            // WebSearchResult
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(download);
            this.Controls.Add(this.openWebVersion);
            this.Controls.Add(this.summaryLabel);
            this.Controls.Add(this.titleLabel);
            this.MinimumSize = new System.Drawing.Size(180, 60);
            this.Name = "WebSearchResult";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintControl);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private KryptonWrapLabel titleLabel;
        private KryptonWrapLabel summaryLabel;
        private KryptonUrlLinkLabel openWebVersion;
    }
}
