/*
 * Provides a dockable web search panel. Typing enables the search button and a link to the web
 * results. Enter or the button starts a search through a WebSync instance, whose async callbacks
 * replace the result panel's contents with one WebSearchResult per document. A download requested
 * from a result goes back to the same WebSync. Its progress and outcome come out through
 * ProgressChanged, and a finished download comes out through OpenDocument.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Chuletas.Properties;
using ComponentFactory.Krypton.Toolkit;
using Chuletas.Web;
using System.Web;
using MultiLang;

namespace Chuletas.UI
{
	internal class WebSearch : DockControl
	{
		/// <summary>
		/// Shared by searches and every result's download, and disposed together with this control.
		/// </summary>
		private readonly WebSync _webSync;
		private EventHandler<EventArgs<Document>> m_DocumentOpened;
		private ProgressChangedEventHandler<string> m_ProgressChanged;
		private IContainer components;
		private KryptonUrlLinkLabel linkWebResult;
		private KryptonGroup resultPanel;
		private PictureBox loadImage;
		private KryptonCueTextBox searchText;
		private ButtonSpecAny buttonSearch;
			
		public event EventHandler<EventArgs<Document>> OpenDocument
		{
			add { m_DocumentOpened += value; }
			remove { m_DocumentOpened -= value; }
		}
		
		public event ProgressChangedEventHandler<string> ProgressChanged
		{
			add { m_ProgressChanged += value; }
			remove { m_ProgressChanged -= value; }
		}
		
		public WebSearch()
		{
			InitializeComponent();
			
			_webSync = new WebSync();
			_webSync.SearchCompleted += SearchCompleted;
			_webSync.DownloadProgressChanged += DownloadProgressChanged;
			_webSync.DownloadCompleted += DownloadCompleted;
			
			Disposed += delegate { _webSync.Dispose(); };
			
			// Runs once at start so that the empty box starts with the button disabled and the
			// link hidden.
			searchText_TextChanged(this, EventArgs.Empty);
		}
		
		private void DownloadProgressChanged(object sender, ProgressChangedEventArgs<WebDocument> e)
		{
			if (m_ProgressChanged != null)
				m_ProgressChanged(this, new ProgressChangedEventArgs<string>(e.ProgressPercentage, string.Format(ml.ml_string(775, "Descargando {0}..."), e.UserState.Title)));
		}
		
		/// <summary>
		/// Completion messages carry -1 as the percentage. Only a download with no error that was
		/// not cancelled raises OpenDocument.
		/// </summary>
		private void DownloadCompleted(object sender, AsyncCompletedEventArgs<Document> e)
		{
			if (e.Error != null) {
				if (m_ProgressChanged != null)
					m_ProgressChanged(this, new ProgressChangedEventArgs<string>(-1, string.Format(ml.ml_string(774, "Se ha producido un error al descargar el documento: {0}"), e.Error.Message)));
			} else if (!e.Cancelled) {
				if (m_ProgressChanged != null)
					m_ProgressChanged(this, new ProgressChangedEventArgs<string>(-1, string.Format(ml.ml_string(773, "Documento {0} descargado correctamente"), e.UserState.Title)));
				
				if (m_DocumentOpened != null)
					m_DocumentOpened(this, new EventArgs<Document>(e.UserState));
			}
		}
		
		void searchText_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter goes through PerformClick, so it follows the same DoSearch path as a mouse
			// click.
			if (e.KeyChar == '\r' /*ENTER*/ ) {
				buttonSearch.PerformClick();
				e.Handled = true;
			}
		}
		
		void searchText_TextChanged(object sender, EventArgs e)
		{
			buttonSearch.Enabled = searchText.TextLength > 0 ? ButtonEnabled.True : ButtonEnabled.False;
			
			linkWebResult.Visible = searchText.TextLength > 0;
			// The query is URL-encoded before it goes into the link. The Url is updated even while
			// the link is hidden.
			linkWebResult.Url = string.Format("http://www.notes-library.example/global-search.php?s={0}", HttpUtility.UrlEncode(searchText.Text));
		}
		
		void DoSearch(object sender, EventArgs e)
		{
			if (searchText.TextLength > 0) {
				loadImage.Visible = true;
				loadImage.BringToFront();
				
				_webSync.Search(searchText.Text);
			}
		}
		
		/// <summary>
		/// A cancelled search returns before anything changes, so the wait image and the old
		/// results stay on screen.
		/// </summary>
		private void SearchCompleted(object sender, AsyncCompletedEventArgs<WebDocument[]> e)
		{
			if (e.Cancelled) {
				return;
			}
			
			loadImage.Visible = false;
			// The old results are disposed, which also takes them out of the panel.
			while (resultPanel.Panel.Controls.Count > 0)
				resultPanel.Panel.Controls[0].Dispose();
	
			if (e.Error != null) {
				ShowResultLabel(string.Format(ml.ml_string(772, "Se ha producido un error al realizar la búsqueda:\r\n{0}"), e.Error.Message));
			} else if (!e.Cancelled) {
				if (e.UserState.Length == 0) {
					ShowResultLabel(ml.ml_string(771, "No hay resultados para la búsqueda especificada"));
				} else {
					List<WebSearchResult> list = new List<WebSearchResult>();
					foreach (WebDocument doc in e.UserState) {
						WebSearchResult search = new WebSearchResult(doc) { Dock = DockStyle.Top };
						// Each result's download request is passed to the shared _webSync.
						search.DownloadDocument += delegate(object o, DownloadDocumentEventArgs args) { _webSync.Download(args.Document); };
						list.Add(search);
					}
					
					// Top-docked controls are laid out from the end of the collection, so
					// reversing the list puts the first returned document at the top.
					list.Reverse();
					resultPanel.Panel.Controls.AddRange(list.ToArray());
				}
			}
		}
		
		/// <summary>
		/// A centred label that fills the panel, used for the error and no-results messages.
		/// </summary>
		private void ShowResultLabel(string text)
		{
			KryptonWrapLabel label = new KryptonWrapLabel() {
				AutoSize = false,
				Dock = DockStyle.Fill,
				Text = text,
				TextAlign = ContentAlignment.MiddleCenter
			};
			
			resultPanel.Panel.Controls.Add(label);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the search box with its button, the result group, the wait image and the link
		/// inside backPanel, with layout taken from resources.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSearch));
			this.resultPanel = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
			this.buttonSearch = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
			this.searchText = new ComponentFactory.Krypton.Toolkit.KryptonCueTextBox();
			this.loadImage = new System.Windows.Forms.PictureBox();
			this.linkWebResult = new ComponentFactory.Krypton.Toolkit.KryptonUrlLinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.backPanel)).BeginInit();
			this.backPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.resultPanel)).BeginInit();
			this.resultPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.loadImage)).BeginInit();
			this.SuspendLayout();
			// 
			// backPanel
			// 
			this.backPanel.Controls.Add(this.searchText);
			this.backPanel.Controls.Add(this.resultPanel);
			this.backPanel.Controls.Add(this.linkWebResult);
			this.backPanel.Controls.Add(this.loadImage);
			resources.ApplyResources(this.backPanel, "backPanel");
			// 
			// resultPanel
			// 
			resources.ApplyResources(this.resultPanel, "resultPanel");
			this.resultPanel.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlGroupBox;
			this.resultPanel.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ControlGroupBox;
			this.resultPanel.Name = "resultPanel";
			resources.ApplyResources(this.resultPanel.Panel, "resultPanel.Panel");
			// 
			// buttonSearch
			// 
			this.buttonSearch.Image = global::Chuletas.Properties.Resources.search_search;
			this.buttonSearch.UniqueName = "18630039095A43762297BDFCFA069AB6";
			this.buttonSearch.Click += new System.EventHandler(this.DoSearch);
			// 
			// searchText
			// 
			resources.ApplyResources(this.searchText, "searchText");
			this.searchText.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
									this.buttonSearch});
			this.searchText.Name = "searchText";
			this.searchText.StateCommon.Content.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
			this.searchText.StateCommon.Content.Padding = new System.Windows.Forms.Padding(5, 4, 0, 0);
			this.searchText.TextChanged += new System.EventHandler(this.searchText_TextChanged);
			this.searchText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchText_KeyPress);
			// 
			// loadImage
			// 
			resources.ApplyResources(this.loadImage, "loadImage");
			this.loadImage.BackColor = System.Drawing.Color.Transparent;
			this.loadImage.Image = global::Chuletas.Properties.Resources.web_wait;
			this.loadImage.Name = "loadImage";
			this.loadImage.TabStop = false;
			// 
			// linkWebResult
			// 
			resources.ApplyResources(this.linkWebResult, "linkWebResult");
			this.linkWebResult.Name = "linkWebResult";
			this.linkWebResult.ShowIcon = true;
			this.linkWebResult.Url = null;
			// 
			// this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DockIcon = global::Chuletas.Properties.Resources.tools_web_search;
			this.Name = "WebSearch";
			((System.ComponentModel.ISupportInitialize)(this.backPanel)).EndInit();
			this.backPanel.ResumeLayout(false);
			this.backPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.resultPanel)).EndInit();
			this.resultPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.loadImage)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
