namespace Chuletas.UI
{
    internal partial class Translator
    {
        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox to;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblTranslationTo;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox from;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblTranslationFrom;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox originalText;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox resultText;
        private System.Windows.Forms.Timer timer;
        private ComponentFactory.Krypton.Toolkit.KryptonButton bExchangeLanguages;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckSet kryptonCheckSet;
        private System.Windows.Forms.Panel panelTranslationSettings;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton bDetect;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton bTranslate;

        /// <summary>
        /// Libera los recursos utilizados por el formulario.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Translator));
            this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.resultText = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.to = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.lblTranslationTo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.from = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.lblTranslationFrom = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.originalText = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.bExchangeLanguages = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonCheckSet = new ComponentFactory.Krypton.Toolkit.KryptonCheckSet(this.components);
            this.bTranslate = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.bDetect = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.panelTranslationSettings = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.to)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.from)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonCheckSet)).BeginInit();
            this.panelTranslationSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonGroupBox1
            // 
            resources.ApplyResources(this.kryptonGroupBox1, "kryptonGroupBox1");
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            // 
            // kryptonGroupBox1.Panel
            // 
            resources.ApplyResources(this.kryptonGroupBox1.Panel, "kryptonGroupBox1.Panel");
            this.kryptonGroupBox1.Panel.Controls.Add(this.resultText);
            this.kryptonGroupBox1.Values.Description = resources.GetString("kryptonGroupBox1.Values.Description");
            this.kryptonGroupBox1.Values.Heading = resources.GetString("kryptonGroupBox1.Values.Heading");
            this.kryptonGroupBox1.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("kryptonGroupBox1.Values.ImageTransparentColor")));
            // 
            // resultText
            // 
            resources.ApplyResources(this.resultText, "resultText");
            this.resultText.Name = "resultText";
            this.resultText.ReadOnly = true;
            // 
            // to
            // 
            resources.ApplyResources(this.to, "to");
            this.to.DisplayMember = "LocalName";
            this.to.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.to.DropDownWidth = 121;
            this.to.Name = "to";
            this.to.SelectedIndexChanged += new System.EventHandler(this.LanguagesChanged);
            // 
            // lblTranslationTo
            // 
            resources.ApplyResources(this.lblTranslationTo, "lblTranslationTo");
            this.lblTranslationTo.Name = "lblTranslationTo";
            this.lblTranslationTo.Values.ExtraText = resources.GetString("lblTranslationTo.Values.ExtraText");
            this.lblTranslationTo.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("lblTranslationTo.Values.ImageTransparentColor")));
            this.lblTranslationTo.Values.Text = resources.GetString("lblTranslationTo.Values.Text");
            // 
            // from
            // 
            resources.ApplyResources(this.from, "from");
            this.from.DisplayMember = "LocalName";
            this.from.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.from.DropDownWidth = 121;
            this.from.Name = "from";
            this.from.SelectedIndexChanged += new System.EventHandler(this.LanguagesChanged);
            // 
            // lblTranslationFrom
            // 
            resources.ApplyResources(this.lblTranslationFrom, "lblTranslationFrom");
            this.lblTranslationFrom.Name = "lblTranslationFrom";
            this.lblTranslationFrom.Values.ExtraText = resources.GetString("lblTranslationFrom.Values.ExtraText");
            this.lblTranslationFrom.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("lblTranslationFrom.Values.ImageTransparentColor")));
            this.lblTranslationFrom.Values.Text = resources.GetString("lblTranslationFrom.Values.Text");
            // 
            // originalText
            // 
            resources.ApplyResources(this.originalText, "originalText");
            this.originalText.Name = "originalText";
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.TimerTick);
            // 
            // bExchangeLanguages
            // 
            resources.ApplyResources(this.bExchangeLanguages, "bExchangeLanguages");
            this.bExchangeLanguages.Name = "bExchangeLanguages";
            this.bExchangeLanguages.Values.ExtraText = resources.GetString("bExchangeLanguages.Values.ExtraText");
            this.bExchangeLanguages.Values.Image = global::Chuletas.Properties.Resources.translator_exchange;
            this.bExchangeLanguages.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bExchangeLanguages.Values.ImageTransparentColor")));
            this.bExchangeLanguages.Values.Text = resources.GetString("bExchangeLanguages.Values.Text");
            this.bExchangeLanguages.Click += new System.EventHandler(this.bExchangeLanguages_Click);
            // 
            // kryptonCheckSet
            // 
            this.kryptonCheckSet.CheckButtons.Add(this.bTranslate);
            this.kryptonCheckSet.CheckButtons.Add(this.bDetect);
            this.kryptonCheckSet.CheckedButton = this.bTranslate;
            this.kryptonCheckSet.CheckedButtonChanged += new System.EventHandler(this.UpdateTranslationMode);
            // 
            // bTranslate
            // 
            resources.ApplyResources(this.bTranslate, "bTranslate");
            this.bTranslate.Checked = true;
            this.bTranslate.Name = "bTranslate";
            this.bTranslate.Values.ExtraText = resources.GetString("bTranslate.Values.ExtraText");
            this.bTranslate.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bTranslate.Values.ImageTransparentColor")));
            this.bTranslate.Values.Text = resources.GetString("bTranslate.Values.Text");
            // 
            // bDetect
            // 
            resources.ApplyResources(this.bDetect, "bDetect");
            this.bDetect.Name = "bDetect";
            this.bDetect.Values.ExtraText = resources.GetString("bDetect.Values.ExtraText");
            this.bDetect.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bDetect.Values.ImageTransparentColor")));
            this.bDetect.Values.Text = resources.GetString("bDetect.Values.Text");
            // 
            // panelTranslationSettings
            // 
            resources.ApplyResources(this.panelTranslationSettings, "panelTranslationSettings");
            this.panelTranslationSettings.BackColor = System.Drawing.Color.Transparent;
            this.panelTranslationSettings.Controls.Add(this.lblTranslationFrom);
            this.panelTranslationSettings.Controls.Add(this.lblTranslationTo);
            this.panelTranslationSettings.Controls.Add(this.to);
            this.panelTranslationSettings.Controls.Add(this.bExchangeLanguages);
            this.panelTranslationSettings.Controls.Add(this.from);
            this.panelTranslationSettings.Name = "panelTranslationSettings";
            // 
            // Translator
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTranslationSettings);
            this.Controls.Add(this.bDetect);
            this.Controls.Add(this.bTranslate);
            this.Controls.Add(this.kryptonGroupBox1);
            this.Controls.Add(this.originalText);
            this.Name = "Translator";
            this.TitleImage = global::Chuletas.Properties.Resources.tools_translator;
            this.UseGlass = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormClosedHandler);
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            this.kryptonGroupBox1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.to)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.from)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonCheckSet)).EndInit();
            this.panelTranslationSettings.ResumeLayout(false);
            this.panelTranslationSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
