namespace Chuletas.UI
{
    partial class Settings
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentFactory.Krypton.Toolkit.KryptonButton bCancel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.cAutoUpload = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cAnalyzeText = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cLanguage = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.cCourse = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.loginData = new LoginData();
            bCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ComponentFactory.Krypton.Toolkit.KryptonButton bAccept = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ComponentFactory.Krypton.Toolkit.KryptonButton bResetSettings = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelGeneral = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelUserSettings = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelLanguage = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelCourse = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelDefaultSettings = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.cLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCourse)).BeginInit();
            this.SuspendLayout();
            // 
            // bCancel
            // 
            bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.Name = "bCancel";
            bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
            bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bAccept
            // 
            resources.ApplyResources(bAccept, "bAccept");
            bAccept.Name = "bAccept";
            bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            bAccept.Click += new System.EventHandler(this.bAccept_Click);
            // 
            // bResetSettings
            // 
            resources.ApplyResources(bResetSettings, "bResetSettings");
            bResetSettings.Name = "bResetSettings";
            bResetSettings.Values.Image = global::Chuletas.Properties.Resources.settings_reset;
            bResetSettings.Values.Text = resources.GetString("bResetSettings.Values.Text");
            bResetSettings.Click += new System.EventHandler(this.bResetSettings_Click);
            // 
            // labelGeneral
            // 
            labelGeneral.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalPanel;
            resources.ApplyResources(labelGeneral, "labelGeneral");
            labelGeneral.Name = "labelGeneral";
            labelGeneral.Values.Text = resources.GetString("labelGeneral.Values.Text");
            // 
            // labelUserSettings
            // 
            labelUserSettings.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalPanel;
            resources.ApplyResources(labelUserSettings, "labelUserSettings");
            labelUserSettings.Name = "labelUserSettings";
            labelUserSettings.Values.Text = resources.GetString("labelUserSettings.Values.Text");
            // 
            // labelLanguage
            // 
            resources.ApplyResources(labelLanguage, "labelLanguage");
            labelLanguage.Name = "labelLanguage";
            labelLanguage.Values.Text = resources.GetString("labelLanguage.Values.Text");
            // 
            // labelCourse
            // 
            resources.ApplyResources(labelCourse, "labelCourse");
            labelCourse.Name = "labelCourse";
            labelCourse.Values.Text = resources.GetString("labelCourse.Values.Text");
            // 
            // labelDefaultSettings
            // 
            labelDefaultSettings.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalPanel;
            resources.ApplyResources(labelDefaultSettings, "labelDefaultSettings");
            labelDefaultSettings.Name = "labelDefaultSettings";
            labelDefaultSettings.Values.Text = resources.GetString("labelDefaultSettings.Values.Text");
            // 
            // cAutoUpload
            // 
            resources.ApplyResources(this.cAutoUpload, "cAutoUpload");
            this.cAutoUpload.Name = "cAutoUpload";
            this.cAutoUpload.Values.Text = resources.GetString("cAutoUpload.Values.Text");
            this.cAutoUpload.CheckedChanged += new System.EventHandler(this.cAutoUpload_CheckedChanged);
            // 
            // cAnalyzeText
            // 
            resources.ApplyResources(this.cAnalyzeText, "cAnalyzeText");
            this.cAnalyzeText.Name = "cAnalyzeText";
            this.cAnalyzeText.Values.Text = resources.GetString("cAnalyzeText.Values.Text");
            // 
            // cLanguage
            // 
            this.cLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cLanguage.DropDownWidth = 121;
            resources.ApplyResources(this.cLanguage, "cLanguage");
            this.cLanguage.Name = "cLanguage";
            // 
            // cCourse
            // 
            this.cCourse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cCourse.DropDownWidth = 121;
            resources.ApplyResources(this.cCourse, "cCourse");
            this.cCourse.Name = "cCourse";
            // 
            // loginData
            // 
            this.loginData.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.loginData, "loginData");
            this.loginData.Name = "loginData";
            // 
            // Settings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = bCancel;
            this.Controls.Add(this.loginData);
            this.Controls.Add(bResetSettings);
            this.Controls.Add(this.cAutoUpload);
            this.Controls.Add(this.cAnalyzeText);
            this.Controls.Add(labelGeneral);
            this.Controls.Add(labelUserSettings);
            this.Controls.Add(labelLanguage);
            this.Controls.Add(labelCourse);
            this.Controls.Add(this.cLanguage);
            this.Controls.Add(this.cCourse);
            this.Controls.Add(labelDefaultSettings);
            this.Controls.Add(bAccept);
            this.Controls.Add(bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Settings";
            this.TitleImage = global::Chuletas.Properties.Resources.tools_settings;
            this.UseGlass = true;
            ((System.ComponentModel.ISupportInitialize)(this.cLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCourse)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cAutoUpload;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cAnalyzeText;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cLanguage;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cCourse;
        private LoginData loginData;
    }
}
