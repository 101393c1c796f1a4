/*
 * Shows the workspace's current document as a live web preview and keeps it in step with the
 * document and its editor. On each workspace switch, LoadDocument moves the subscriptions to the
 * new document and editor, hands the document to a preview-mode generator and rebuilds the page.
 * Editor changes are written into the page's "text1" element, and document property changes update
 * menu state, floating window size or style. The menu's choice lists are built on first opening
 * and write picks straight to the document.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Docking;
using System.ComponentModel;
using System.Drawing;
using System.Html;

namespace Chuletas.UI
{
    internal partial class Preview : DockControl
    {
        public Preview(DocumentWorkspace workspace) : base(workspace)
        {
            InitializeComponent();            
            this.Disposed += new EventHandler(DisposeControl);
            _generator = new DocumentGenerator(GenerationMode.Preview);
            _workspace.DocumentChanged += new EventHandler(LoadDocument);
            // A document already open when the control is created is loaded now rather than
            // waiting for the workspace event.
            if (_workspace.CurrentDocument != null)
            {
                LoadDocument(this, EventArgs.Empty);
            }
            // During construction the control has no parent form yet, so the "Size" case is
            // replayed on Load, when a floating host window can be resized to fit.
            this.Load += delegate
            {
                if (_document != null)
                {
                    this.DocumentChanged(this, new PropertyChangedEventArgs("Size"));
                }
            };
        }

        public String Text
        {
            get
            {
                return _textElement.InnerHtml;
            }
            set
            {
                // The "text1" element is looked up lazily and cached; if the browser has no
                // document yet, the value is not applied.
                if (_textElement == null && _webBrowser.Document != null)
                {
                    _textElement = _webBrowser.Document.GetElementById("text1");
                }
                if (_textElement != null)
                {
                    _textElement.InnerHtml = value;
                }
            }
        }

        private Boolean IsFloating
        {
            get
            {
                return (this.FindForm() is KryptonFloatingWindow);
            }
        }

        private void Unsubscribe()
        {
            // Detaches from the document and editor last subscribed to; called before switching
            // documents and on disposal.
            if (_document != null)
            {
                _document.PropertyChanged -= DocumentChanged;
            }
            if (_lastEditor != null)
            {
                _lastEditor.ContentChanged -= ContentChanged;
            }
        }

        private void LoadDocument(Object sender, EventArgs e)
        {
            // This must run before the fields are replaced, or the handlers stay attached to the
            // previous document and editor. The replayed property names then align menu checks,
            // window size and style with the new document.
            Unsubscribe();
            _document = _workspace.CurrentDocument;
            _lastEditor = _workspace.CurrentEditor;
            _document.PropertyChanged += DocumentChanged;
            _lastEditor.ContentChanged += ContentChanged;
            _generator.Document = _document;
            UpdateContent();
            DocumentChanged(this, new PropertyChangedEventArgs("ContourBox"));
            DocumentChanged(this, new PropertyChangedEventArgs("FixedSize"));
            DocumentChanged(this, new PropertyChangedEventArgs("Size"));
            DocumentChanged(this, new PropertyChangedEventArgs("BackColor"));
            DocumentChanged(this, new PropertyChangedEventArgs("Zoom"));
            DocumentChanged(this, new PropertyChangedEventArgs("Spacing"));
        }

        private void ContentChanged(Object sender, EventArgs e)
        {
            // In HTML code mode the editor's raw text is shown; otherwise its body HTML.
            Text = _workspace.CurrentEditor.HtmlCodeEditor ? _workspace.CurrentEditor.Text : _workspace.CurrentEditor.BodyHTML;
        }

        private void DocumentChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Most cases update menu state and then fall through to UpdateStyle; "Template"
            // rebuilds the whole body, which already restyles, and returns, "Style" only restyles,
            // and unknown properties are ignored.
            switch (e.PropertyName)
            {
                case "SizeUnit":
                case "Size":
                    {
                        Form form = this.FindForm();
                        if (IsFloating && form != null && _document.SizeUnit.CssName == "px")
                        {
                            // The form changes by the gap between document and browser size: a
                            // 400x300 px document in a 380x290 browser turns a 420x340 form into
                            // 440x350.
                            form.Size = new Size(form.Width + ((int)_document.Size.Width - _webBrowser.Width), form.Height + ((int)_document.Size.Height - _webBrowser.Height));
                        }
                        break;
                    }
                case "FixedSize":
                    {
                        bFixedSize.Checked = _document.FixedSize;
                        break;
                    }
                case "ContourBox":
                    {
                        bContour.Checked = _document.ContourBox;
                        break;
                    }
                case "BackColor":
                    {
                        bBackColorSelector.SelectedColor = _document.BackColor;
                        break;
                    }
                case "Zoom":
                    {
                        UIHelpers.SelectMenuItem(bZoom.Items, _document.Zoom);
                        break;
                    }
                case "Spacing":
                    {
                        UIHelpers.SelectMenuItem(bSpacing.Items, _document.Spacing);
                        break;
                    }
                case "Template":
                    {                        
                        UIHelpers.SelectMenuItem(bTemplate.Items, _document.Template);
                        UpdateContent();
                        return; // Evitemos el updateStyle()
                    }
                case "Style":
                    {
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
            UpdateStyle();
        }

        public void UpdateStyle()
        {
            _webBrowser.Style = _generator.GenerateStyle();
        }

        private void UpdateContent()
        {
            // Replacing the body invalidates the cached element, so it is cleared first;
            // ContentChanged then refills the fresh element and the style is applied last.
            _textElement = null;
            _webBrowser.BodyHTML = _generator.GenerateBodyHtml();
            ContentChanged(this, EventArgs.Empty);
            UpdateStyle();
        }

        private void ControlSizeChanged(Object sender, EventArgs e)
        {
            // The reverse of the "Size" case: resizing a floating pixel-unit window stores the
            // browser size in the document, so any later "Size" handling finds a zero gap.
            if (IsFloating && _document != null && _document.SizeUnit.CssName == "px")
            {
                _document.Size = _webBrowser.Size;
            }
        }

        private void DisposeControl(object sender, EventArgs e)
        {
            // Removing these handlers keeps the workspace, document and editor from holding or
            // calling a disposed control.
            _workspace.DocumentChanged -= LoadDocument;
            Unsubscribe();
        }

        private void LoadContextMenuItems(object sender2, CancelEventArgs e)
        {
            // The handler removes itself, so the choice lists are built only once, on the first
            // opening.
            previewContextMenu.Opening -= new System.ComponentModel.CancelEventHandler(this.LoadContextMenuItems);
            bZoom.Items.Add(UIHelpers.CreateKryptonMenuItems(Constants.ZoomValues, delegate(KryptonContextMenuItem item, Single value)
            {
                _document.Zoom = value;
            }, _document.Zoom, null));
            bSpacing.Items.Add(UIHelpers.CreateKryptonMenuItems(Constants.SpacingValues, delegate(KryptonContextMenuItem item, Single? value)
            {
                _document.Spacing = value;
            }, _document.Spacing, MultiLang.ml.ml_string(601, "Desactivado")));
            bSize.Items.Add(UIHelpers.CreateKryptonMenuItems(Chuletas.DocumentSize.Available, delegate(KryptonContextMenuItem sender, DocumentSize value)
            {
                // The unit is switched to centimetres before the preset size is assigned.
                _document.SizeUnit = SizeUnit.GetByCssName("cm");
                _document.Size = value.Size;
            }, null, null));
            bTemplate.Items.Add(UIHelpers.CreateKryptonMenuItems(Chuletas.Template.Available, delegate(KryptonContextMenuItem sender, Template value)
            {
                _document.Template = value;
            }, _document.Template, MultiLang.ml.ml_string(599, "Ninguna")));
        }

        private void bContour_Click(Object sender, EventArgs e)
        {
            // The item is CheckOnClick, so Checked already holds the toggled state here.
            _document.ContourBox = bContour.Checked;
        }

        private void bFixedSize_Click(Object sender, EventArgs e)
        {
            _document.FixedSize = bFixedSize.Checked;
        }

        private void bBackColorSelector_SelectedColorChanged(Object sender, ColorEventArgs e)
        {
            _document.BackColor = bBackColorSelector.SelectedColor;
        }

        private readonly DocumentGenerator _generator;
        private Document _document;
        /// <summary>
        /// Kept apart from the workspace's current editor so Unsubscribe detaches from the same
        /// editor it subscribed to.
        /// </summary>
        private DocumentEditor _lastEditor;
        /// <summary>
        /// Cached "text1" element; null until first looked up and after each body rebuild.
        /// </summary>
        private HtmlElement _textElement;
    }
}
