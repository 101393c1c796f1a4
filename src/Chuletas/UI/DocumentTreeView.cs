/*
 * Builds a navigation outline of the editor's page: headings nest by level, and tables, images and
 * blockquotes go under the nearest preceding heading. Each ContentChanged from the attached editor
 * calls Update, which hands all page elements to a background worker that waits Delay milliseconds
 * before building; when the worker succeeds, the new nodes replace the old ones. Every node's Tag
 * holds its HtmlElement, which NodeSelected passes on through ElementSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MultiLang;

namespace Chuletas.UI
{
	/// <summary>
	/// Control <see cref="T:System.Windows.Forms.TreeView"/> del panel del navegador.
	/// </summary>
	class DocumentTreeView : AeroTreeView
	{
		/// <summary>
		/// Builds TreeNode arrays from the page's element collection away from the UI thread; its
		/// Delay starts at 500 ms here.
		/// </summary>
		private readonly BackgroundOperation<HtmlElementCollection, TreeNode[]> _navigationTreeWorker;
		private DocumentEditor _editor;

		/// <summary>
		/// Constructor de la instancia.
		/// </summary>
		public DocumentTreeView() : 
			base()
		{
			_navigationTreeWorker = new BackgroundOperation<HtmlElementCollection, TreeNode[]>()
			{
				Delay = 500
			};
			_navigationTreeWorker.DoWork += LoadNavigationItems;
			_navigationTreeWorker.OperationCompleted += LoadNavigationItemsCompleted;

			// Index order matters: 0 is image, 1 table, 2 quote, and 3 to 8 are heading levels 1
			// to 6, matching the imageIndex values set in LoadNavigationItems.
			base.ImageList = new ImageList()
			{
				ColorDepth = ColorDepth.Depth32Bit,
				ImageSize = new Size(16, 16),
				TransparentColor = Color.Transparent,
			};
			base.ImageList.Images.Add(Properties.Resources.navigation_image);
			base.ImageList.Images.Add(Properties.Resources.navigation_table);
			base.ImageList.Images.Add(Properties.Resources.navigation_quote);
			base.ImageList.Images.Add(Properties.Resources.navigation_title_1);
			base.ImageList.Images.Add(Properties.Resources.navigation_title_2);
			base.ImageList.Images.Add(Properties.Resources.navigation_title_3);
			base.ImageList.Images.Add(Properties.Resources.navigation_title_4);
			base.ImageList.Images.Add(Properties.Resources.navigation_title_5);
			base.ImageList.Images.Add(Properties.Resources.navigation_title_6);

			AfterSelect += NodeSelected;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ImageList ImageList { get; set; }

		/// <summary>
		/// Tiempo de espera en milisegundos antes de empezar a generar el árbol de navegación del documento.
		/// Cada vez que se producen cambios en la página las operaciones de generación en curso son canceladas.
		/// </summary>
		public int Delay
		{
			get { return _navigationTreeWorker.Delay; }
			set { _navigationTreeWorker.Delay = value; }
		}

		/// <summary>
		/// Instancia de <see cref="Chuletas.UI.DocumentEditor"/> que desea manejarse.
		/// </summary>
		public DocumentEditor Editor
		{
			get { return _editor; }
			// Moves the ContentChanged subscription from the old editor to the new one, then
			// rebuilds the tree at once, or clears it when there is no editor.
			set
			{
				if (_editor != null)
				{
					_editor.ContentChanged -=
						EditorContentChanged;
				}
				_editor = value;
				if (_editor != null)
				{
					_editor.ContentChanged +=
						EditorContentChanged;
				}
				Update();
			}
		}

		/// <summary>
		/// Este evento se produce cuando el usuario selecciona un elemento del documento.
		/// </summary>
		public event ElementSelectedHandler ElementSelected;

		/// <summary>
		/// Actualiza el contenido de la instancia.
		/// </summary>
		public void Update()
		{
			if (_editor != null && _editor.WebBrowser.Document != null)
			{
				// All lists the elements in document order, and the outline builder needs that
				// order to attach each item to the heading before it.
				_navigationTreeWorker.Run(_editor.WebBrowser.Document.All, true);
			}
			else
			{
				Nodes.Clear();
			}
		}

		/// <summary>
		/// Manejador del evento
		/// <see cref="Chuletas.UI.DocumentEditor.ContentChanged"/>
		/// de la instancia editora.
		/// </summary>
		private void EditorContentChanged(object sender, EventArgs e)
		{
			Update();
		}

		/// <summary>
		/// Método encargado de generar el árbol de navegación.
		/// </summary>
		private void LoadNavigationItems(object sender, DoOperationEventArgs<HtmlElementCollection, TreeNode[]> doOperationEventArgs)
		{
			var items = new List<TreeNode>();
			// lastHeader is the heading seen most recently; headerLevels records each heading
			// node's level so a parent can be found by walking up from it.
			TreeNode lastHeader = null;
			Regex readHeader = new Regex("h(\\d+)");
			var headerLevels = new Dictionary<TreeNode, int>();

			foreach (HtmlElement element in doOperationEventArgs.Argument)
			{
				if (doOperationEventArgs.CancellationPending)
					return;

				TreeNode newNode = null;
				string tagName = element.TagName.ToLower();

				// Only tags that start with 'h' are tested; "html" or "hr" have no digit, so they
				// fall through to the switch, which ignores them.
				var matchHeader = tagName[0] == 'h' ? readHeader.Match(tagName) : null;
				int imageIndex = 0;
				TreeNode parent;
				if (matchHeader != null && matchHeader.Success)
				{
					int level = int.Parse(matchHeader.Groups[1].Value);
					string name = StringNullOrWhite(element.InnerText) ? string.Format(ml.ml_string(533, "Título {0}"), level) : element.InnerText;
					newNode = new TreeNode(name)
					{
						Tag = element
					};
					// Level 1 gets image 3 and level 6 gets image 8.
					imageIndex = 2 + level;
					headerLevels.Add(newNode, level);
					parent = lastHeader;
					// Climbs from the last heading to the first ancestor with a lower level.
					// Example: h1 A, h2 B, then h2 C: B's level 2 is not below 2, so the walk
					// reaches A and C goes under A; a later h1 walks past A to null and goes to
					// the top level.
					while (parent != null)
					{
						if (headerLevels.ContainsKey(parent) && headerLevels[parent] < level)
							break;

						parent = parent.Parent;
					}
					lastHeader = newNode;
				}
				else
				{
					switch (tagName)
					{
						case "table":
							var table = new HtmlTable(element, _editor);
							string name = StringNullOrWhite(table.Caption) ?
								ml.ml_string(267, "Tabla")
								: table.Caption;
							newNode = new TreeNode(name)
							{
								Tag = element
							};
							imageIndex = 1;
							break;
						case "img":
							var img = new HtmlImage(element, _editor);
							string alt = StringNullOrWhite(img.AlternativeText)
								? ml.ml_string(129, "Imagen")
								: img.AlternativeText;
							newNode = new TreeNode(alt)
							{
								Tag = element
							};
							break;
						case "blockquote":
							newNode = new TreeNode(ml.ml_string(355, "Cita"))
							{
								Tag = element
							};
							imageIndex = 2;
							break;
					}
					
					// Other items go under the latest heading, or at the top level before any
					// heading; tags not listed leave newNode null and are skipped.
					parent = lastHeader;
				}

				if (newNode != null)
				{
					newNode.ImageIndex = newNode.SelectedImageIndex = imageIndex;
					if (parent != null)
						parent.Nodes.Add(newNode);
					else
						items.Add(newNode);
				}
			}

			doOperationEventArgs.Result = items.ToArray();
		}

		private void LoadNavigationItemsCompleted(object sender, OperationCompletedEventArgs<TreeNode[]> operationCompletedEventArgs)
		{
			// Unless the run succeeded, the previous tree stays as it was.
			if (!operationCompletedEventArgs.Success)
				return;

			Nodes.Clear();
			Nodes.AddRange(operationCompletedEventArgs.Result);
			ExpandAll();
		}

		private void NodeSelected(object sender, TreeViewEventArgs e)
		{
			if (ElementSelected != null)
				ElementSelected(this, new EventArgs<HtmlElement>((HtmlElement)e.Node.Tag));
		}

		/// <summary>
		/// True for null, empty or whitespace-only text, which then gets a fallback label.
		/// </summary>
		private static bool StringNullOrWhite(string str)
		{
			if (str == null)
				return true;
			if (str == string.Empty)
				return true;
			if (str.Trim() == string.Empty)
				return true;
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Unsubscribing stops the editor from holding a reference to this control and calling
			// Update after it is disposed.
			if (_editor != null)
			{
				_editor.ContentChanged -=
					EditorContentChanged;
			}
		}
	}
}
