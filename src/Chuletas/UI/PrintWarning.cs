/*
 * Shows a warning dialog with a picture, a title and a wrapped message, all filled from localized
 * resources. Accept closes the form with DialogResult.OK and Cancel closes it with
 * DialogResult.Cancel, so whoever shows the form can read the user's choice.
 */
using System;
using System.Windows.Forms;
using MultiLang;

namespace Chuletas.UI
{
    internal class PrintWarning : BaseForm
    {
        public PrintWarning()
        {
            InitializeComponent();
        }

        private void bAccept_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #region Diseñador de Windows Forms

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here it stays null and this branch
            // is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintWarning));
            ComponentFactory.Krypton.Toolkit.KryptonButton bAccept = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ComponentFactory.Krypton.Toolkit.KryptonButton bCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ComponentFactory.Krypton.Toolkit.KryptonWrapLabel kryptonWrapLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel titleLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Image = global::Chuletas.Properties.Resources.print_warning;
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // bCancel
            // 
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bCancel.Name = "bCancel";
            bCancel.Values.ExtraText = resources.GetString("bCancel.Values.ExtraText");
            bCancel.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bCancel.Values.ImageTransparentColor")));
            bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
            bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bAccept
            // 
            resources.ApplyResources(bAccept, "bAccept");
            bAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            bAccept.Name = "bAccept";
            bAccept.Values.ExtraText = resources.GetString("bAccept.Values.ExtraText");
            bAccept.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bAccept.Values.ImageTransparentColor")));
            bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            bAccept.Click += new System.EventHandler(this.bAccept_Click);
            // 
            // kryptonWrapLabel1
            // 
            resources.ApplyResources(kryptonWrapLabel1, "kryptonWrapLabel1");
            kryptonWrapLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            kryptonWrapLabel1.Name = "kryptonWrapLabel1";
            // 
            // titleLabel
            // 
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            titleLabel.Name = "titleLabel";
            titleLabel.Values.ExtraText = resources.GetString("titleLabel.Values.ExtraText");
            titleLabel.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("titleLabel.Values.ImageTransparentColor")));
            titleLabel.Values.Text = resources.GetString("titleLabel.Values.Text");
            // 
            // PrintWarning
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(titleLabel);
            this.Controls.Add(kryptonWrapLabel1);
            this.Controls.Add(bAccept);
            this.Controls.Add(bCancel);
            this.Controls.Add(pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.GlassMargin = new System.Windows.Forms.Padding(385, 10, 10, 10);
            this.Name = "PrintWarning";
            this.UseGlass = true;
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
    }
}
