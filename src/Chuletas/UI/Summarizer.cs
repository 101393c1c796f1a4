/*
 * Previews an automatic summary of the current editor's body. The user sets it with a compression
 * slider and a keyword box. Each slider or keyword change calls UpdateSummary, which rewires one
 * shared background worker and starts a new run. The run's result comes back in
 * SummarizationCompleted, which fills the preview, the detected keywords and the length
 * statistics, then enables Accept. Accept writes the keywords into the document's Tags and the
 * preview back into the editor body. Closing the form cancels any run still pending.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using System.Collections.Generic;
using MultiLang;

namespace Chuletas.UI
{
    class Summarizer : BaseForm
    {
        private readonly DocumentWorkspace _workspace;
        private readonly BackgroundOperation<HtmlSummarizationResult> _worker = new BackgroundOperation<HtmlSummarizationResult> { Delay = 500 };
        /// <summary>
        /// Set only by the generate-keywords button and cleared after a successful summary, so
        /// detected keywords replace the user's text once per click.
        /// </summary>
        private bool _overwriteUserKeywords;

        public Summarizer(DocumentWorkspace workspace)
        {
            InitializeComponent();

            _workspace = workspace;
            previewWebBrowser.Style = _workspace.CurrentEditor.Style;

            // The designer sets Value to 50 before it subscribes ValueChanged, so this call fills
            // the label and starts the first summary. It must come after _workspace is assigned,
            // because UpdateSummary reads it.
            percentage_ValueChanged(this, EventArgs.Empty);

            keywords.Text = _workspace.CurrentDocument.Tags;
        }

        private void percentage_ValueChanged(object sender, EventArgs e)
        {
            percentageValue.Text = percentage.Value + "%";
            UpdateSummary();
        }

        private void keywords_TextChanged(object sender, EventArgs e)
        {
            UpdateSummary();
        }

        private void bGenerateKeywords_Click(object sender, EventArgs e)
        {
            _overwriteUserKeywords = true;
            UpdateSummary();
        }

        private void UpdateSummary()
        {
            // The slider gives how much to remove and the summarizer takes how much to keep. A
            // slider value of 30 gives Percent 70, and the maximum of 99 gives Percent 1.
            var summarizer = new HtmlSummarizer
            {
                Percent = 100 - percentage.Value,
                Language = _workspace.CurrentDocument.Language != null ? _workspace.CurrentDocument.Language.Value : null
            };
            // The editor body and keywords are read here on the UI thread, and the DoWork lambda
            // only uses these captured copies.
            var userText = _workspace.CurrentEditor.BodyHTML;
            var userKeywords = keywords.Text;

            // The worker is reused across runs, so the previous handlers are dropped first.
            // Without this, each call would add one more completion handler and the preview would
            // be filled several times.
            _worker.ClearSubscriptions();
            _worker.BeforeDoWork += (_, __) =>
            {
                pictureBox.Visible = true;
                previewWebBrowser.BodyHTML = string.Empty;
                summaryStatistics.Text = string.Empty;
                detectedKeywordsLabel.Text = string.Empty;
                bAccept.Enabled = false;
            };
            _worker.DoWork += (sender, e) =>
            {
                e.Result = summarizer.Summarize(userText, userKeywords);
            };
            _worker.OperationCompleted += SummarizationCompleted;
            _worker.Run(null, true);
        }

        private void SummarizationCompleted(object sender, OperationCompletedEventArgs<HtmlSummarizationResult> e)
        {
            // A cancelled run leaves every control as it is, including the waiting picture.
            if(e.Cancelled)
            {
                return;
            }
            
            pictureBox.Visible = false;
            try
            {
                if(e.Error != null)
                {
                    // Rethrowing sends worker errors to the same catch that handles display
                    // errors, which shows the message in the preview.
                    throw e.Error;
                }
                
                var result = e.Result;

                previewWebBrowser.BodyHTML = result.Text;
                if (result.Keywords != null && result.Keywords.Length > 0)
                {
                    detectedKeywordsLabel.Text = String.Format(ml.ml_string(476, "Palabras clave detectadas: {0}"), String.Join(", ", result.Keywords));
                    if (_overwriteUserKeywords)
                    {
                        // Assigning Text raises keywords_TextChanged, which at once starts another
                        // summary using the new keywords. The flag is still true at that moment
                        // but is cleared on the next step, before that run completes.
                        keywords.Text = String.Join(", ", result.Keywords);
                    }
                }
                else
                {
                    detectedKeywordsLabel.Text = ml.ml_string(475, "No se han podido detectar las palabras clave del documento");
                }
                _overwriteUserKeywords = false;

                if (string.IsNullOrEmpty(previewWebBrowser.Text) || string.IsNullOrEmpty(_workspace.CurrentEditor.Text))
                {
                    summaryStatistics.Text = string.Empty;
                }
                else
                {
                    // Shows the preview length and its share of the editor text, rounded. For
                    // example, a 250-character summary of a 1000-character text shows "250 (25%)".
                    summaryStatistics.Text = String.Format("{0} ({1}%)", previewWebBrowser.Text.Length, Math.Round(((double)previewWebBrowser.Text.Length) / _workspace.CurrentEditor.TextLength * 100));
                }
                // Enabled only once the preview holds the whole summary, so Accept can't write an error.
                bAccept.Enabled = true;
            }
            catch (Exception ex)
            {
                previewWebBrowser.BodyHTML = String.Format("<h1>{0}</h1><p>{1}</p>", ml.ml_string(881, "Ha ocurrido un error al realizar el autoresumen"), ex.Message);
            }
        }

        private void bAccept_Click(object sender, EventArgs e)
        {
            // Tags gets the keyword box exactly as typed or generated, even if the summary ran
            // with other keywords.
            _workspace.CurrentDocument.Tags = keywords.Text;
            _workspace.CurrentEditor.BodyHTML = previewWebBrowser.BodyHTML;
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Summarizer_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops a pending or running summary so that its completion does not touch a closed
            // form.
            if(_worker != null)
            {
                _worker.Cancel();
            }
        }
        #region Diseñador de Windows Forms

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.previewWebBrowser = new System.Windows.Forms.WebBrowserEx();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelCompressionLevel;
            ComponentFactory.Krypton.Toolkit.KryptonGroup webBrowserPanel;
            this.keywords = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            ComponentFactory.Krypton.Toolkit.ButtonSpecAny bGenerateKeywords = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelKeywords;
            System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bAccept = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ComponentFactory.Krypton.Toolkit.KryptonButton bCancel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Summarizer));
            ComponentFactory.Krypton.Toolkit.KryptonLabel resultLabel;
            this.percentageValue = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.percentage = new ComponentFactory.Krypton.Toolkit.KryptonTrackBar();
            this.detectedKeywordsLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.summaryStatistics = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            labelCompressionLevel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            webBrowserPanel = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            ((System.ComponentModel.ISupportInitialize)(webBrowserPanel)).BeginInit();
            webBrowserPanel.Panel.SuspendLayout();
            webBrowserPanel.SuspendLayout();
            labelKeywords = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            bCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            resultLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCompressionLevel
            // 
            labelCompressionLevel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicPanel;
            resources.ApplyResources(labelCompressionLevel, "labelCompressionLevel");
            labelCompressionLevel.Name = "labelCompressionLevel";
            labelCompressionLevel.Values.Text = resources.GetString("labelCompressionLevel.Values.Text");
            // 
            // webBrowserPanel
            // 
            resources.ApplyResources(webBrowserPanel, "webBrowserPanel");
            webBrowserPanel.Name = "webBrowserPanel";
            // 
            // webBrowserPanel.Panel
            // 
            webBrowserPanel.Panel.Controls.Add(this.previewWebBrowser);
            // 
            // previewWebBrowser
            // 
            this.previewWebBrowser.AllowNavigation = false;
            this.previewWebBrowser.AllowWebBrowserDrop = false;
            this.previewWebBrowser.BodyHTML = null;
            resources.ApplyResources(this.previewWebBrowser, "previewWebBrowser");
            this.previewWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.previewWebBrowser.Name = "previewWebBrowser";
            this.previewWebBrowser.ScriptErrorsSuppressed = true;
            // 
            // labelKeywords
            // 
            labelKeywords.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicPanel;
            resources.ApplyResources(labelKeywords, "labelKeywords");
            labelKeywords.Name = "labelKeywords";
            toolTip.SetToolTip(labelKeywords, resources.GetString("labelKeywords.ToolTip"));
            labelKeywords.Values.Text = resources.GetString("labelKeywords.Values.Text");
            // 
            // keywords
            // 
            resources.ApplyResources(this.keywords, "keywords");
            bGenerateKeywords.Image = global::Chuletas.Properties.Resources.tools_summarizer_generate;
            resources.ApplyResources(bGenerateKeywords, "bGenerateKeywords");
            bGenerateKeywords.UniqueName = "5139F32FBB6742DE469ED67A8E3DBB05";
            bGenerateKeywords.Click += new System.EventHandler(this.bGenerateKeywords_Click);
            this.keywords.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            bGenerateKeywords});
            this.keywords.Name = "keywords";
            toolTip.SetToolTip(this.keywords, resources.GetString("keywords.ToolTip"));
            this.keywords.TextChanged += new System.EventHandler(this.keywords_TextChanged);
            // 
            // bAccept
            // 
            resources.ApplyResources(this.bAccept, "bAccept");
            this.bAccept.Name = "bAccept";
            this.bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            this.bAccept.Click += new System.EventHandler(this.bAccept_Click);
            // 
            // bCancel
            // 
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bCancel.Name = "bCancel";
            bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
            bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // resultLabel
            // 
            resultLabel.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicPanel;
            resources.ApplyResources(resultLabel, "resultLabel");
            resultLabel.Name = "resultLabel";
            resultLabel.Values.Text = resources.GetString("resultLabel.Values.Text");
            // 
            // percentageValue
            // 
            resources.ApplyResources(this.percentageValue, "percentageValue");
            this.percentageValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.percentageValue.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldControl;
            this.percentageValue.Name = "percentageValue";
            // 
            // percentage
            // 
            this.percentage.BackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ButtonCustom2;
            this.percentage.DrawBackground = true;
            resources.ApplyResources(this.percentage, "percentage");
            this.percentage.Maximum = 99;
            this.percentage.Name = "percentage";
            this.percentage.TickStyle = System.Windows.Forms.TickStyle.None;
            this.percentage.TrackBarSize = ComponentFactory.Krypton.Toolkit.PaletteTrackBarSize.Large;
            this.percentage.Value = 50;
            this.percentage.VolumeControl = true;
            this.percentage.ValueChanged += new System.EventHandler(this.percentage_ValueChanged);
            // 
            // detectedKeywordsLabel
            // 
            this.detectedKeywordsLabel.AllowDrop = true;
            resources.ApplyResources(this.detectedKeywordsLabel, "detectedKeywordsLabel");
            this.detectedKeywordsLabel.AutoEllipsis = true;
            this.detectedKeywordsLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.detectedKeywordsLabel.Name = "detectedKeywordsLabel";
            // 
            // pictureBox
            // 
            resources.ApplyResources(this.pictureBox, "pictureBox");
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.Image = global::Chuletas.Properties.Resources.web_wait;
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabStop = false;
            // 
            // summaryStatistics
            // 
            resources.ApplyResources(this.summaryStatistics, "summaryStatistics");
            this.summaryStatistics.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.summaryStatistics.Name = "summaryStatistics";
            this.summaryStatistics.Values.Text = resources.GetString("summaryStatistics.Values.Text");
            // 
            // Summarizer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.summaryStatistics);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.detectedKeywordsLabel);
            this.Controls.Add(this.keywords);
            this.Controls.Add(resultLabel);
            this.Controls.Add(webBrowserPanel);
            this.Controls.Add(this.bAccept);
            this.Controls.Add(bCancel);
            this.Controls.Add(labelKeywords);
            this.Controls.Add(labelCompressionLevel);
            this.Controls.Add(this.percentageValue);
            this.Controls.Add(this.percentage);
            this.Name = "Summarizer";
            this.TitleImage = Chuletas.Properties.Resources.tools_summarizer;
            this.UseGlass = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Summarizer_FormClosed);
            webBrowserPanel.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(webBrowserPanel)).EndInit();
            webBrowserPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.ComponentModel.IContainer components;
        private KryptonWrapLabel percentageValue;
        private KryptonTrackBar percentage;
        private KryptonButton bAccept;
        private System.Windows.Forms.WebBrowserEx previewWebBrowser;
        private KryptonTextBox keywords;
        private KryptonWrapLabel detectedKeywordsLabel;
        private System.Windows.Forms.PictureBox pictureBox;
        private KryptonLabel summaryStatistics;
    }
}
