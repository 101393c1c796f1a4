/*
 * Walks the user through the words of the editor's selection, or of the whole body when nothing is
 * selected, offering synonyms one word at a time. A background operation loads the synonym
 * dictionary for the document's language and splits the HTML text nodes into words.
 * StartReplacement then copies the HTML into a read-only preview, resets the state and calls
 * ContinueReplacement once the browser is ready. ContinueReplacement and ReplaceSynonym take
 * turns: one finds the next word that has synonyms and lists them, the other applies the user's
 * pick and moves on. Accept writes the preview back to the place it came from.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HtmlAgilityPack;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using ComponentFactory.Krypton.Toolkit;
using MultiLang;

namespace Chuletas.UI
{
    class SynonymReplace : BaseForm
    {
        private readonly DocumentWorkspace _workspace;
        /// <summary>
        /// Maps each text already replaced to its chosen synonym, ignoring case in the current
        /// culture, so later matches of it are swapped without asking.
        /// </summary>
        private Dictionary<string, string> _replacements;
        /// <summary>
        /// Position in _words of the word now offered. It is -1 until the first
        /// ContinueReplacement.
        /// </summary>
        private int _index;
        private List<string> _words;
        private Synonyms _synonyms;
        
        public SynonymReplace(DocumentWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            previewWebBrowser.Style = _workspace.CurrentEditor.Style;
            
            // This choice is checked again in bAccept_Click to decide whether the result replaces
            // the selection or the whole body.
            string html = _workspace.CurrentEditor.SelectionLength > 0 ? _workspace.CurrentEditor.SelectedHTML : _workspace.CurrentEditor.BodyHTML;
            DoBackgroundOperation(ml.ml_string(743, "Cargando diccionario de sinónimos..."),
                                  (sender, e) =>
                                  {
                                      _synonyms = Synonyms.Load(_workspace.CurrentDocument.Language.Value);

                                      // Cancellation is checked after the dictionary load and
                                      // before each text node, returning without setting Result.
                                      if (e.CancellationPending)
                                      {
                                          return;
                                      }

                                      _words = new List<String>();
                                      var doc = new HtmlAgilityPack.HtmlDocument();
                                      doc.LoadHtml(html);
                                      var textNodes = doc.DocumentNode.SelectNodes("//text()");
                                      if (textNodes != null)
                                      {
                                          foreach (var node in textNodes)
                                          {
                                              if (e.CancellationPending)
                                              {
                                                  return;
                                              }
                                              // Entities are decoded first so accented letters
                                              // count as word characters. For example, "El
                                              // r&iacute;o, &iexcl;corre!" yields "El", "río" and
                                              // "corre".
                                              var nodeWords = Regex.Matches(HtmlEntity.DeEntitize(node.InnerText), @"\b\w+\b", RegexOptions.Compiled | RegexOptions.CultureInvariant);
                                              foreach (Match wordMatch in nodeWords)
                                              {
                                                  this._words.Add(wordMatch.Value);
                                              }
                                          }
                                      }
                                      e.Result = html;
                                  },
                                  StartReplacement);
        }

        private void StartReplacement(object sender, OperationCompletedEventArgs<object> e)
        {
            if(!e.Success)
            {
                return;
            }

            previewWebBrowser.BodyHTML = e.Result.ToString();
            _replacements = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            // ContinueReplacement pre-increments, so -1 makes it start at word 0.
            _index = -1;
                
            // ContinueReplacement searches the preview, so it runs now if the browser is
            // initialized and otherwise on its Initialized event.
            if(previewWebBrowser.WebBrowser.IsInitialized)
            {
                ContinueReplacement();
            }
            else
            {
                previewWebBrowser.WebBrowser.Initialized += (o, args) => ContinueReplacement();
            }
        }

        private void ContinueReplacement()
        {
            synonymList.Items.Clear();
            ++_index;
            while (_index < _words.Count)
            {
                // Words of three characters or fewer are skipped: "sol" is passed over, while
                // "casa" is looked up.
                if (_words[_index].Length > 3)
                {
                    if (previewWebBrowser.FindString(_words[_index], false, true, false))
                    {
                        // The key is the text actually matched in the preview, which is not
                        // necessarily the _words entry itself.
                        var key = previewWebBrowser.SelectedText;
                        if (_replacements.ContainsKey(key))
                        {
                            previewWebBrowser.SelectedText = _replacements[key];
                        }
                        else
                        {
                            var synonyms = _synonyms.FindSynonyms(_words[_index]);
                            if (synonyms.Count != 0)
                            {
                                foreach (var synonym in synonyms)
                                {
                                    synonymList.Items.Add(synonym);
                                }
                                
                                // Clearing the selection raises SelectedIndexChanged, which
                                // ReplaceSynonym ignores for -1. Returning leaves _index on this
                                // word until the user picks a synonym or skips.
                                synonymList.SelectedIndex = -1;
                                return;
                            }
                        }
                    }
                }
                ++_index;
            }
            // Reached when every remaining word was skipped, auto-replaced or has no synonyms.
            bSkip.Enabled = synonymList.Enabled = false;
            KryptonMessageBox.Show(ml.ml_string(742, "Se ha llegado al final del texto"));
        }

        private void ReplaceSynonym(object sender, EventArgs e)
        {
            var selectedSynonym = synonymList.SelectedIndex;
            if (selectedSynonym >= 0)
            {
                // Add cannot meet a duplicate key, because synonyms are only listed when
                // ContinueReplacement found the key absent.
                _replacements.Add(previewWebBrowser.SelectedText, synonymList.SelectedItem.ToString());
                previewWebBrowser.SelectedText = synonymList.SelectedItem.ToString();
                synonymList.SelectedIndex = -1;
                ContinueReplacement();
            }
        }

        private void bSkip_Click(object sender, EventArgs e)
        {
            ContinueReplacement();
        }

        private void bAccept_Click(object sender, EventArgs e)
        {
            // The editor's selection is checked again at accept time, so the result replaces the
            // selection only if one still exists.
            if (_workspace.CurrentEditor.SelectionLength > 0)
            {
                _workspace.CurrentEditor.SelectedHTML = previewWebBrowser.BodyHTML;
            }
            else
            {
                _workspace.CurrentEditor.BodyHTML = previewWebBrowser.BodyHTML;
            }
            
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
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
            ComponentFactory.Krypton.Toolkit.KryptonLabel labelSynonym;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynonymReplace));
            ComponentFactory.Krypton.Toolkit.KryptonGroup panel;
            this.previewWebBrowser = new System.Windows.Forms.HtmlEditor();
            this.bSkip = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.bAccept = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.bCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.synonymList = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
            labelSynonym = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            panel = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            ((System.ComponentModel.ISupportInitialize)(panel)).BeginInit();
            panel.Panel.SuspendLayout();
            panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSynonym
            // 
            resources.ApplyResources(labelSynonym, "labelSynonym");
            labelSynonym.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicPanel;
            labelSynonym.Name = "labelSynonym";
            labelSynonym.Values.ExtraText = resources.GetString("labelSynonym.Values.ExtraText");
            labelSynonym.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("labelSynonym.Values.ImageTransparentColor")));
            labelSynonym.Values.Text = resources.GetString("labelSynonym.Values.Text");
            // 
            // panel
            // 
            resources.ApplyResources(panel, "panel");
            panel.Name = "panel";
            // 
            // panel.Panel
            // 
            resources.ApplyResources(panel.Panel, "panel.Panel");
            panel.Panel.Controls.Add(this.previewWebBrowser);
            // 
            // previewWebBrowser
            // 
            resources.ApplyResources(this.previewWebBrowser, "previewWebBrowser");
            this.previewWebBrowser.BackColor = System.Drawing.Color.White;
            this.previewWebBrowser.IsDefaultContextMenuEnabled = true;
            this.previewWebBrowser.Name = "previewWebBrowser";
            this.previewWebBrowser.ReadOnly = true;
            this.previewWebBrowser.Style = null;
            this.previewWebBrowser.WrapText = true;
            // 
            // bSkip
            // 
            resources.ApplyResources(this.bSkip, "bSkip");
            this.bSkip.Name = "bSkip";
            this.bSkip.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bSkip.Values.ExtraText = resources.GetString("bSkip.Values.ExtraText");
            this.bSkip.Values.Image = global::Chuletas.Properties.Resources.synonym_next;
            this.bSkip.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bSkip.Values.ImageTransparentColor")));
            this.bSkip.Values.Text = resources.GetString("bSkip.Values.Text");
            this.bSkip.Click += new System.EventHandler(this.bSkip_Click);
            // 
            // bAccept
            // 
            resources.ApplyResources(this.bAccept, "bAccept");
            this.bAccept.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAccept.Name = "bAccept";
            this.bAccept.Values.ExtraText = resources.GetString("bAccept.Values.ExtraText");
            this.bAccept.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bAccept.Values.ImageTransparentColor")));
            this.bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            this.bAccept.Click += new System.EventHandler(this.bAccept_Click);
            // 
            // bCancel
            // 
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Name = "bCancel";
            this.bCancel.Values.ExtraText = resources.GetString("bCancel.Values.ExtraText");
            this.bCancel.Values.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("bCancel.Values.ImageTransparentColor")));
            this.bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // synonymList
            // 
            resources.ApplyResources(this.synonymList, "synonymList");
            this.synonymList.Name = "synonymList";
            this.synonymList.SelectedIndexChanged += new System.EventHandler(this.ReplaceSynonym);
            // 
            // SynonymReplace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.Controls.Add(panel);
            this.Controls.Add(this.bSkip);
            this.Controls.Add(this.synonymList);
            this.Controls.Add(labelSynonym);
            this.Controls.Add(this.bAccept);
            this.Controls.Add(this.bCancel);
            this.Name = "SynonymReplace";
            this.TitleImage = Chuletas.Properties.Resources.tools_synonym;
            this.UseGlass = true;
            panel.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(panel)).EndInit();
            panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private KryptonButton bAccept;
        private KryptonButton bCancel;
        private HtmlEditor previewWebBrowser;
        private KryptonListBox synonymList;
        private KryptonButton bSkip;
    }
}
