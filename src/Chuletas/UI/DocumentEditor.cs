/*
 * DocumentEditor edits one side of a Document at a time and keeps that side in step with the
 * editor's body. Switching EditingSide first stores the body into the old side, then loads the new
 * one. Every content change writes the body back, except while UpdateText is loading. A dropped or
 * pasted file with a document extension raises LoadExternalFile instead of being inserted. With
 * ApplyStylesOnPrinting, print calls go to a PrintWebBrowser built on first use and run once it
 * has initialized.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Chuletas.UI
{
    /// <summary>
    /// Editor of one Document: shows Document.Text1 (front side) or Text2 (back side) and writes
    /// every change back to that side, which marks the document unsaved.
    /// </summary>
    internal class DocumentEditor : HtmlEditor
    {
        /// <summary>Files that a drop or paste opens as a new document.</summary>
        private static readonly string[] DocumentExtensions = { ".cht", ".doc", ".docx", ".rtf", ".htm", ".html" };

        private readonly Document _document;
        private DocumentSide _editingSide;
        /// <summary>
        /// True only inside UpdateText, so that just showing a side does not write it back through
        /// OnContentChanged.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Built on the first styled print and reused by later ones; Dispose releases it.
        /// </summary>
        private PrintWebBrowser _printBrowser;

        /// <summary>A document file was dropped or pasted: the path to open.</summary>
        public event LoadExternalFileEventHandler LoadExternalFile;

        public DocumentEditor(Document doc)
        {
            _document = doc;
            Style = Chuletas.Style.GetCSS(doc.Style);
            UpdateText();
        }

        public new Document Document
        {
            get { return _document; }
        }

        public DocumentSide EditingSide
        {
            get { return _editingSide; }
            set
            {
                if (value == _editingSide)
                    return;
                // The body still holds the old side here; storing after the switch would write
                // those edits into the new side.
                StoreText();
                _editingSide = value;
                UpdateText();
            }
        }

        /// <summary>True: printing prints the generated sheet; false: the editor's content.</summary>
        public bool ApplyStylesOnPrinting { get; set; }

        protected override string SpellLanguage
        {
            get { return _document.Language == null ? null : _document.Language.Value; }
        }

        /// <summary>Shows again the text of the side being edited, as the document has it.</summary>
        public void UpdateText()
        {
            _loading = true;
            try
            {
                LoadBody(_editingSide == DocumentSide.Front ? _document.Text1 : _document.Text2);
                // Raised while _loading is still true, so the base class reacts but StoreText is
                // skipped.
                OnContentChanged();
            }
            finally
            {
                // Reset in finally: if it stayed true after a failed load, no later edit would
                // reach the document.
                _loading = false;
            }
        }

        private void StoreText()
        {
            if (_editingSide == DocumentSide.Front)
                _document.Text1 = BodyHTML;
            else
                _document.Text2 = BodyHTML;
        }

        protected override void OnContentChanged()
        {
            if (!_loading)
                StoreText();
            base.OnContentChanged();
        }

        protected override bool LoadFile(string path)
        {
            // The extension is lowercased first, so "Notes.DOCX" gives ".docx" and matches; any
            // other extension returns false.
            if (Array.IndexOf(DocumentExtensions, Path.GetExtension(path).ToLowerInvariant()) < 0)
                return false;
            if (LoadExternalFile != null)
                LoadExternalFile(this, new EventArgs<string>(path));
            // Returns true even when nobody handles LoadExternalFile.
            return true;
        }

        public override void Print()
        {
            if (ApplyStylesOnPrinting)
                OnPrintBrowser(browser => browser.Print());
            else
                base.Print();
        }

        public override void ShowPrintDialog()
        {
            if (ApplyStylesOnPrinting)
                OnPrintBrowser(browser => browser.ShowPrintDialog());
            else
                base.ShowPrintDialog();
        }

        public override void ShowPrintPreviewDialog()
        {
            if (ApplyStylesOnPrinting)
                OnPrintBrowser(browser => browser.ShowPrintPreviewDialog());
            else
                base.ShowPrintPreviewDialog();
        }

        /// <summary>Runs a print job on the sheet's print view once it has loaded.</summary>
        private void OnPrintBrowser(Action<PrintWebBrowser> job)
        {
            if (_printBrowser == null)
            {
                _printBrowser = new PrintWebBrowser { Document = _document };
                _printBrowser.CreateControl();
            }
            if (_printBrowser.IsInitialized)
            {
                job(_printBrowser);
                OnPrinted();
                return;
            }
            // The handler removes itself before running, so each queued job runs once; several
            // calls made before initialization each add their own handler and all run.
            EventHandler initialized = null;
            initialized = delegate
            {
                _printBrowser.Initialized -= initialized;
                job(_printBrowser);
                OnPrinted();
            };
            _printBrowser.Initialized += initialized;
        }

        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only when disposing is true.
            if (disposing && _printBrowser != null)
                _printBrowser.Dispose();
            base.Dispose(disposing);
        }

        public override string ToString()
        {
            return base.ToString() + "\r\nEditingSide: " + _editingSide + "\r\n" + _document;
        }
    }
}
