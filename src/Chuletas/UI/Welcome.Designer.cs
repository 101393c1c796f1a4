namespace Chuletas.UI
{
    partial class Welcome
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
            System.Windows.Forms.ReflectionPicture reflectionPicture;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Welcome));
            this.labelLayoutDescription = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.cLanguage = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.cCourse = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.cLayout = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.loginData = new LoginData();
            this.userGuide = new ComponentFactory.Krypton.Toolkit.KryptonUrlLinkLabel();
            reflectionPicture = new System.Windows.Forms.ReflectionPicture();
            ComponentFactory.Krypton.Toolkit.KryptonWrapLabel windowDescriptionLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            ComponentFactory.Krypton.Toolkit.KryptonWrapLabel languageLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            ComponentFactory.Krypton.Toolkit.KryptonWrapLabel courseLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel helpLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel userInfoLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel layoutLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonWrapLabel kryptonWrapLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonButton bAccept = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.cLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCourse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLayout)).BeginInit();
            this.SuspendLayout();
            // reflectionPicture
            resources.ApplyResources(reflectionPicture, "reflectionPicture");
            reflectionPicture.BackColor = System.Drawing.Color.Transparent;
            reflectionPicture.Image = Chuletas.Properties.Resources.program_logo;
            reflectionPicture.Name = "reflectionPicture";
            // windowDescriptionLabel
            resources.ApplyResources(windowDescriptionLabel, "windowDescriptionLabel");
            windowDescriptionLabel.AutoEllipsis = true;
            windowDescriptionLabel.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
            windowDescriptionLabel.Name = "windowDescriptionLabel";
            // languageLabel
            resources.ApplyResources(languageLabel, "languageLabel");
            languageLabel.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
            languageLabel.Name = "languageLabel";
            // courseLabel
            resources.ApplyResources(courseLabel, "courseLabel");
            courseLabel.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
            courseLabel.Name = "courseLabel";
            // helpLabel
            resources.ApplyResources(helpLabel, "helpLabel");
            helpLabel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.TitleControl;
            helpLabel.Name = "helpLabel";
            helpLabel.Values.ExtraText = resources.GetString("helpLabel.Values.ExtraText");
            helpLabel.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("helpLabel.Values.ImageTransparentColor")));
            helpLabel.Values.Text = resources.GetString("helpLabel.Values.Text");
            // userInfoLabel
            resources.ApplyResources(userInfoLabel, "userInfoLabel");
            userInfoLabel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            userInfoLabel.Name = "userInfoLabel";
            userInfoLabel.Values.ExtraText = resources.GetString("userInfoLabel.Values.ExtraText");
            userInfoLabel.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("userInfoLabel.Values.ImageTransparentColor")));
            userInfoLabel.Values.Text = resources.GetString("userInfoLabel.Values.Text");
            // layoutLabel
            resources.ApplyResources(layoutLabel, "layoutLabel");
            layoutLabel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            layoutLabel.Name = "layoutLabel";
            layoutLabel.Values.ExtraText = resources.GetString("layoutLabel.Values.ExtraText");
            layoutLabel.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("layoutLabel.Values.ImageTransparentColor")));
            layoutLabel.Values.Text = resources.GetString("layoutLabel.Values.Text");
            // kryptonWrapLabel1
            resources.ApplyResources(kryptonWrapLabel1, "kryptonWrapLabel1");
            kryptonWrapLabel1.AutoEllipsis = true;
            kryptonWrapLabel1.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
            kryptonWrapLabel1.Name = "kryptonWrapLabel1";
            // kryptonLabel4
            resources.ApplyResources(kryptonLabel4, "kryptonLabel4");
            kryptonLabel4.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicPanel;
            kryptonLabel4.Name = "kryptonLabel4";
            kryptonLabel4.Values.ExtraText = resources.GetString("kryptonLabel4.Values.ExtraText");
            kryptonLabel4.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("kryptonLabel4.Values.ImageTransparentColor")));
            kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // bAccept
            resources.ApplyResources(bAccept, "bAccept");
            bAccept.Name = "bAccept";
            bAccept.Values.ExtraText = resources.GetString("bAccept.Values.ExtraText");
            bAccept.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bAccept.Values.ImageTransparentColor")));
            bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            bAccept.Click += new System.EventHandler(this.bAccept_Click);
            // labelLayoutDescription
            resources.ApplyResources(this.labelLayoutDescription, "labelLayoutDescription");
            this.labelLayoutDescription.AutoEllipsis = true;
            this.labelLayoutDescription.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
            this.labelLayoutDescription.Name = "labelLayoutDescription";
            // cLanguage
            resources.ApplyResources(this.cLanguage, "cLanguage");
            this.cLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cLanguage.DropDownWidth = 121;
            this.cLanguage.Name = "cLanguage";
            // cCourse
            resources.ApplyResources(this.cCourse, "cCourse");
            this.cCourse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cCourse.DropDownWidth = 121;
            this.cCourse.Name = "cCourse";
            // cLayout
            resources.ApplyResources(this.cLayout, "cLayout");
            this.cLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cLayout.DropDownWidth = 121;
            this.cLayout.Name = "cLayout";
            this.cLayout.SelectedIndexChanged += new System.EventHandler(this.UpdateLayoutDescription);
            // loginData
            resources.ApplyResources(this.loginData, "loginData");
            this.loginData.BackColor = System.Drawing.Color.Transparent;
            this.loginData.Name = "loginData";
            // userGuide
            resources.ApplyResources(this.userGuide, "userGuide");
            this.userGuide.Name = "userGuide";
            this.userGuide.ShowIcon = true;
            this.userGuide.Url = null;
            // Welcome
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.loginData);
            this.Controls.Add(bAccept);
            this.Controls.Add(kryptonLabel4);
            this.Controls.Add(this.labelLayoutDescription);
            this.Controls.Add(this.cLayout);
            this.Controls.Add(kryptonWrapLabel1);
            this.Controls.Add(layoutLabel);
            this.Controls.Add(userInfoLabel);
            this.Controls.Add(helpLabel);
            this.Controls.Add(this.cLanguage);
            this.Controls.Add(languageLabel);
            this.Controls.Add(this.cCourse);
            this.Controls.Add(courseLabel);
            this.Controls.Add(windowDescriptionLabel);
            this.Controls.Add(reflectionPicture);
            this.Controls.Add(this.userGuide);
            this.GlassMargin = new System.Windows.Forms.Padding(130, 40, 0, 0);
            this.Name = "Welcome";
            this.ShowInTaskbar = true;
            this.UseGlass = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Welcome_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.cLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCourse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLayout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cLanguage;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cCourse;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cLayout;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel labelLayoutDescription;
        private LoginData loginData;
        private ComponentFactory.Krypton.Toolkit.KryptonUrlLinkLabel userGuide;
    }
}
