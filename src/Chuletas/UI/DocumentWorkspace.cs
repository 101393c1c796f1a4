/*
 * Hosts a Krypton document workspace of tabbed DocumentEditor pages, plus a side navigator with a
 * front page and a back page. AddDocument subscribes to the document's PropertyChanged, creates an
 * editor, records it in a Document-to-editor dictionary, adds it to the workspace and raises
 * DocumentLoaded. Workspace events drive the rest of the flow: selection updates the current
 * editor and document, closing lets DocumentClosing listeners cancel, and closed removes and
 * disposes both document and editor. Selecting a navigator page writes the matching side into the
 * current editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Workspace;

namespace Chuletas.UI
{
	/// <summary>
	/// This is the class that knows how to manage a group of document editors.
	/// </summary>
	internal class DocumentWorkspace : UserControl
	{
		#region Private Members

		/// <summary>
		/// AddDocument uses Dictionary.Add, so adding the same document twice throws
		/// ArgumentException. Entries leave only in OnDocumentClosed.
		/// </summary>
		private readonly Dictionary<Document, DocumentEditor> _editors; // Associates documents with their corresponding editors
		/// <summary>
		/// _document and _editor are set together in SelectedDocumentChanged and cleared together
		/// in OnDocumentClosed when the closed editor is the current one.
		/// </summary>
		private Document _document;
		private DocumentEditor _editor;

		#endregion

		#region Public Events

		public event DocumentHandler DocumentLoaded;
		public event EventHandler DocumentChanged;
		public event DocumentClosingHandler DocumentClosing;
		public event DocumentHandler DocumentClosed;
		public event EventHandler SideChanging;
		public event EventHandler SideChanged;
		public event LoadExternalFileEventHandler LoadExternalFile;

		#endregion

		#region Constructors

		public DocumentWorkspace()
		{
			this.InitializeComponent();
			_editors = new Dictionary<Document, DocumentEditor>();
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets the active document editor in the DocumentWorkspace.
		/// The active document is never null except when there are no documents opened.
		/// </summary>
		public DocumentEditor CurrentEditor
		{
			get { return _editor; }
		}

		/// <summary>
		/// Gets the document being edited in the current editor.
		/// The active document is never null except when there are no documents opened.
		/// </summary>
		public Document CurrentDocument
		{
			get { return _document; }
		}

		public KryptonWorkspace Workspace
		{
			get { return this.workspace; }
		}

		/// <summary>
		/// Gets or sets whether the side navigator, which has the page options (front, back...),
		/// should be visible.
		/// </summary>
		public bool ShowSideNavigator
		{
			get { return sideNavigator.Visible; }
			set
			{
				sideNavigator.Visible = value;
				if (value == false)
				{
					// Ensures that the Front side is being edited when there is no sideNavigator
					if (_editor != null)
					{
						// With the navigator hidden the user has no way back to the front side, so
						// the editor is forced to it, and the navigator shows it when it comes back.
						_editor.EditingSide = DocumentSide.Front;
						sideNavigator.SelectedPage = this.frontSide;
					}
				}
			}
		}

		/// <summary>
		/// Gets the amount of document editors being active.
		/// </summary>
		public int OpenDocuments
		{
			// Counts pages held by the Krypton workspace, not entries in _editors.
			get { return this.workspace.PageCount; }
		}

		/// <summary>
		/// Gets an array with all the documents for which there is an editor.
		/// </summary>
		public Document[] Documents
		{
			get
			{
				// A new array is returned, so callers can close documents while looping over it
				// without touching the dictionary being changed.
				var result = new Document[_editors.Count];
				_editors.Keys.CopyTo(result, 0);
				return result;
			}
		}

		#endregion
		#region Methods
		/// <summary>
		/// Creates an editor for a document and frees it when the user
		/// is done with the document.
		/// </summary>
		public DocumentEditor AddDocument(Document doc)
		{
			doc.PropertyChanged += this.DocumentPropertyChanged;
			var newEditor = new DocumentEditor(doc) { Dock = DockStyle.Fill };
			// Focus is deferred until the embedded browser raises Initialized.
			newEditor.WebBrowser.Initialized += (a, b) => newEditor.Focus();
			newEditor.LoadExternalFile += OnLoadExternalFile;

			_editors.Add(doc, newEditor);
			// The editor is passed as the second argument, and DocumentPropertyChanged later finds
			// the page by this editor through GetPageByTag.
			workspace.AddDocument(new Control[] { newEditor }, newEditor);

			// Alert clients
			if (DocumentLoaded != null) DocumentLoaded(this, new EventArgs<Document>(doc));

			// Selected Document Changed is raised when no tab has been opened and a first tab is opened
			if (_editor == null)
			{
				// After this call _editor and _document point at the new editor. Later additions
				// skip this direct call.
				SelectedDocumentChanged(this, new EventArgs<object>(newEditor));
			}

			return newEditor;
		}

		/// <summary>
		/// Closes all the opened documents.
		/// </summary>
		public bool CloseAllDocuments()
		{
			return workspace.CloseAllDocuments();
		}

		public DocumentEditor GetEditorForDocument(Document doc)
		{
			// Returns null rather than throwing for a document with no open editor.
			return _editors.ContainsKey(doc) ? _editors[doc] : null;
		}

		/// <summary>
		/// Creates a new document and stores it.
		/// </summary>
		private void LoadNewDocument(object sender, EventArgs e)
		{
			// Wired to AddNewDocumentClick, although ShowNewDocumentTab is set to false in
			// InitializeComponent.
			AddDocument(new Document());
		}

		private void DocumentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only Title and IsSaved changes retitle the tab. Other property names are ignored.
			switch (e.PropertyName)
			{
				case "Title":
				case "IsSaved":
					var doc = (Document)sender;
					if (_editors.ContainsKey(doc))
					{
						var page = this.workspace.GetPageByTag(_editors[doc]);
						if (page != null)
						{
							// Title "Notes" with IsSaved false gives "Notes (*)". A null or empty
							// title falls back to the ml_string text. The same text feeds the page
							// tooltip title.
							page.Text = page.ToolTipTitle = (string.IsNullOrEmpty(doc.Title) ? global::MultiLang.ml.ml_string(534, "Sin título") : doc.Title) + (doc.IsSaved ? "" : " (*)");
						}
					}

					break;
			}
		}

		#endregion

		#region Event handlers

		private void SelectedDocumentChanged(object sender, EventArgs<object> e)
		{
			// Data is assumed to be a DocumentEditor. DocumentChanged fires before the navigator
			// is synced. If the selected page changes, EditingSideChanged runs and writes the side
			// back to the editor.
			_editor = (DocumentEditor)e.Data;
			_document = _editor.Document;
			if (DocumentChanged != null)
				DocumentChanged(this, EventArgs.Empty);

			this.sideNavigator.SelectedPage = _editor.EditingSide == DocumentSide.Front ? this.frontSide : this.backSide;
		}
		
		private void OnDocumentClosing(object sender, CancelEventArgs<object> e)
		{
			// Cancel starts as false. A listener that sets it to true keeps the tab open.
			var eventArgs = new CancelEventArgs<Document>(false, ((DocumentEditor)e.Data).Document);
			// Alert clients
			if (DocumentClosing != null) DocumentClosing(this, eventArgs);
			e.Cancel = eventArgs.Cancel;
		}

		private void OnDocumentClosed(object sender, EventArgs<object> args)
		{
			var editor = (DocumentEditor)args.Data;
			// The entry is removed and the handler unhooked before DocumentClosed runs, so
			// GetEditorForDocument already returns null inside those listeners. The document is
			// disposed only after they return.
			_editors.Remove(editor.Document);
			editor.Document.PropertyChanged -= this.DocumentPropertyChanged;
			if (_editor == editor) { _editor = null; _document = null; }

			// Alert clients
			if (DocumentClosed != null) DocumentClosed(this, new EventArgs<Document>(editor.Document));

			editor.Document.Dispose();
			editor.Dispose();
		}

		private void EditingSideChanged(object sender, EventArgs e)
		{
			// Alert clients
			if (SideChanging != null) SideChanging(this, EventArgs.Empty);
			// With no document open, only the two events fire.
			if (_editor != null)
				_editor.EditingSide = (sideNavigator.SelectedPage == this.frontSide) ? DocumentSide.Front : DocumentSide.Back;
			// Gives focus back to the document area after a side tab is clicked.
			this.workspace.Focus();
			if (SideChanged != null) SideChanged(this, EventArgs.Empty);
		}

		private void CellAdded(object sender, WorkspaceCellEventArgs e)
		{
			// Runs for each cell the workspace adds, so every cell gets the same tab style and
			// page tooltips.
			e.Cell.NavigatorMode = NavigatorMode.BarRibbonTabGroup;
			e.Cell.Bar.BarFirstItemInset = 5;
			e.Cell.StateCommon.Panel.Color1 = Color.Transparent;
			e.Cell.ToolTips.AllowPageToolTips = true;
		}

		private void OnLoadExternalFile(object sender, EventArgs<string> eventArgs)
		{
			if (LoadExternalFile != null)
				LoadExternalFile(this, eventArgs);
		}

		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private ComponentFactory.Krypton.Navigator.KryptonNavigator sideNavigator;
		private ComponentFactory.Krypton.Navigator.KryptonPage frontSide;
		private ComponentFactory.Krypton.Navigator.KryptonPage backSide;
		private ComponentFactory.Krypton.Docking.KryptonDocumentWorkspace workspace;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentWorkspace));
			this.sideNavigator = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
			this.frontSide = new ComponentFactory.Krypton.Navigator.KryptonPage();
			this.backSide = new ComponentFactory.Krypton.Navigator.KryptonPage();
			this.workspace = new ComponentFactory.Krypton.Docking.KryptonDocumentWorkspace();
			((System.ComponentModel.ISupportInitialize)(this.sideNavigator)).BeginInit();
			this.sideNavigator.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.frontSide)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backSide)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workspace)).BeginInit();
			this.SuspendLayout();
			// 
			// sideNavigator
			// 
			resources.ApplyResources(this.sideNavigator, "sideNavigator");
			this.sideNavigator.AllowPageReorder = false;
			this.sideNavigator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.sideNavigator.Bar.BarLastItemInset = 10;
			this.sideNavigator.Bar.BarMapImage = ((ComponentFactory.Krypton.Navigator.MapKryptonPageImage)(resources.GetObject("sideNavigator.Bar.BarMapImage")));
			this.sideNavigator.Bar.BarOrientation = ComponentFactory.Krypton.Toolkit.VisualOrientation.Bottom;
			this.sideNavigator.Bar.ItemAlignment = ComponentFactory.Krypton.Toolkit.RelativePositionAlign.Far;
			this.sideNavigator.Button.CloseButtonAction = ComponentFactory.Krypton.Navigator.CloseButtonAction.None;
			this.sideNavigator.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
			this.sideNavigator.Button.CloseButtonShortcut = ((System.Windows.Forms.Keys)(resources.GetObject("sideNavigator.Button.CloseButtonShortcut")));
			this.sideNavigator.Button.ContextButtonAction = ComponentFactory.Krypton.Navigator.ContextButtonAction.None;
			this.sideNavigator.Button.ContextButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
			this.sideNavigator.Button.ContextButtonShortcut = ((System.Windows.Forms.Keys)(resources.GetObject("sideNavigator.Button.ContextButtonShortcut")));
			this.sideNavigator.Button.NextButtonShortcut = ((System.Windows.Forms.Keys)(resources.GetObject("sideNavigator.Button.NextButtonShortcut")));
			this.sideNavigator.Button.PreviousButtonShortcut = ((System.Windows.Forms.Keys)(resources.GetObject("sideNavigator.Button.PreviousButtonShortcut")));
			this.sideNavigator.Name = "sideNavigator";
			this.sideNavigator.NavigatorMode = ComponentFactory.Krypton.Navigator.NavigatorMode.BarRibbonTabOnly;
			this.sideNavigator.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
				this.frontSide,
				this.backSide});
			this.sideNavigator.SelectedIndex = 0;
			this.sideNavigator.StateCommon.Panel.Color1 = System.Drawing.Color.Transparent;
			this.sideNavigator.ToolTips.AllowPageToolTips = true;
			this.sideNavigator.ToolTips.MapImage = ((ComponentFactory.Krypton.Navigator.MapKryptonPageImage)(resources.GetObject("sideNavigator.ToolTips.MapImage")));
			this.sideNavigator.SelectedPageChanged += new System.EventHandler(this.EditingSideChanged);
			// 
			// frontSide
			// 
			resources.ApplyResources(this.frontSide, "frontSide");
			this.frontSide.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
			this.frontSide.Flags = 63998;
			this.frontSide.LastVisibleSet = true;
			this.frontSide.MinimumSize = new System.Drawing.Size(50, 50);
			this.frontSide.Name = "frontSide";
			this.frontSide.UniqueName = "FrontSide";
			// 
			// backSide
			// 
			resources.ApplyResources(this.backSide, "backSide");
			this.backSide.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
			this.backSide.Flags = 63998;
			this.backSide.LastVisibleSet = true;
			this.backSide.MinimumSize = new System.Drawing.Size(50, 50);
			this.backSide.Name = "backSide";
			this.backSide.UniqueName = "BackSide";
			// 
			// workspace
			// 
			resources.ApplyResources(this.workspace, "workspace");
			this.workspace.CompactFlags = ((ComponentFactory.Krypton.Workspace.CompactFlags)(((ComponentFactory.Krypton.Workspace.CompactFlags.RemoveEmptyCells | ComponentFactory.Krypton.Workspace.CompactFlags.RemoveEmptySequences)
				| ComponentFactory.Krypton.Workspace.CompactFlags.PromoteLeafs)));
			this.workspace.ContextMenus.TextClose = resources.GetString("workspace.ContextMenus.TextClose");
			this.workspace.ContextMenus.TextCloseAllButThis = resources.GetString("workspace.ContextMenus.TextCloseAllButThis");
			this.workspace.ContextMenus.TextMaximize = resources.GetString("workspace.ContextMenus.TextMaximize");
			this.workspace.ContextMenus.TextMoveNext = resources.GetString("workspace.ContextMenus.TextMoveNext");
			this.workspace.ContextMenus.TextMovePrevious = resources.GetString("workspace.ContextMenus.TextMovePrevious");
			this.workspace.ContextMenus.TextRebalance = resources.GetString("workspace.ContextMenus.TextRebalance");
			this.workspace.ContextMenus.TextRestore = resources.GetString("workspace.ContextMenus.TextRestore");
			this.workspace.ContextMenus.TextSplitHorizontal = resources.GetString("workspace.ContextMenus.TextSplitHorizontal");
			this.workspace.ContextMenus.TextSplitVertical = resources.GetString("workspace.ContextMenus.TextSplitVertical");
			this.workspace.Name = "workspace";
			this.workspace.Root.UniqueName = "D5894C9FB922412BC5A65CE5803671F2";
			this.workspace.Root.WorkspaceControl = this.workspace;
			this.workspace.ShowCloseButtonPerTab = true;
			this.workspace.ShowNewDocumentTab = false;
			this.workspace.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
			this.workspace.TabStop = true;
			this.workspace.SelectedDocumentChanged += new ComponentFactory.Krypton.Docking.SelectedDocumentChangedHandler(this.SelectedDocumentChanged);
			this.workspace.DocumentClosing += new ComponentFactory.Krypton.Docking.DocumentClosingHandler(this.OnDocumentClosing);
			this.workspace.DocumentClosed += new ComponentFactory.Krypton.Docking.DocumentClosedHandler(this.OnDocumentClosed);
			this.workspace.AddNewDocumentClick += new System.EventHandler(this.LoadNewDocument);
			this.workspace.WorkspaceCellAdding += new System.EventHandler<ComponentFactory.Krypton.Workspace.WorkspaceCellEventArgs>(this.CellAdded);
			// 
			// DocumentWorkspace
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.workspace);
			this.Controls.Add(this.sideNavigator);
			this.Name = "DocumentWorkspace";
			((System.ComponentModel.ISupportInitialize)(this.sideNavigator)).EndInit();
			this.sideNavigator.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.frontSide)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backSide)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workspace)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
