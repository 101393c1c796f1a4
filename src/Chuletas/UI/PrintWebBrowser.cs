/*
 * Prints a Document through a read-only browser control. Before each print, DocumentGenerator in
 * print mode rebuilds the body HTML and style from the Document, and these and the title are
 * copied into the page. When the Document asks for double-sided output and both of its texts have
 * content, Print and ShowPrintDialog switch to two passes: they print the front side, wait while
 * the user turns the sheet over, and then print the back.
 */
using System.Windows.Forms;
using System.Html;

namespace Chuletas.UI
{
    class PrintWebBrowser : WebBrowserEx
    {
        #region Propiedades

        private readonly DocumentGenerator _generator;

        #endregion

        #region Documento

        private Document _document;
        /// <summary>
        /// Must be set before any print call, because the print methods read it directly. The
        /// setter also passes a new reference to the generator so both use the same Document.
        /// </summary>
        public Document Document
        {
            get { return _document; }
            set
            {
                if (_document != value)
                {
                    _document = value;
                    _generator.Document = value;
                }
            }
        }
        #endregion

        #region Constructor

        public PrintWebBrowser()
            : base()
        {
            ReadOnly = true;
            _generator = new DocumentGenerator(GenerationMode.Print);
        }

        #endregion

        #region Funciones

        private void UpdateContent()
        {
            // base.Document is the browser's HtmlDocument, not this class's Document property.
            base.Document.Title = _document.Title;
            BodyHTML = _generator.GenerateBodyHtml();
            Style =  _generator.GenerateStyle();
        }

        public void Print()
        {
            if (_document.DoubleSide && HtmlUtilities.HasText(_document.Text1) && HtmlUtilities.HasText(_document.Text2))
            {
                DoubleSidePrint(true);
            }
            else
            {
                UpdateContent();
                base.Print();
            }
        }

        public void ShowPrintDialog()
        {
            if (_document.DoubleSide && HtmlUtilities.HasText(_document.Text1) && HtmlUtilities.HasText(_document.Text2))
            {
                DoubleSidePrint(false);
            }
            else
            {
                UpdateContent();
                base.ShowPrintDialog();
            }
        }

        public void ShowPrintPreviewDialog()
        {
            UpdateContent();
            base.ShowPrintPreviewDialog();
        }

        private void DoubleSidePrint(bool quickPrint)
        {
            var doubleSideMessage = MultiLang.ml.ml_string(641, "Bienvenido a la impresión a doble cara.\r\nPara utilizarla correctamente, imprime la primera página del documento e introduce de nuevo el folio\r\nen la impresora, de manera que ahora la cara del folio que se vaya a imprimir sea justamente la contraria\r\na la que acaba de imprimirse. Una vez hecho esto pulsa OK para continuar, o cancela si algo ha salido mal.");

            // FrontSide selects which side's content the generator produces.
            _generator.FrontSide = true;
            UpdateContent();
            if (quickPrint)
            {
                base.Print();
            }
            else
            {
                base.ShowPrintDialog();
            }
            // Cancel returns here with only the front side printed and FrontSide still true.
            if (MessageBox.Show(doubleSideMessage, MultiLang.ml.ml_string(640, "Impresión a doble cara"),
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
            {
                return;
            }
            _generator.FrontSide = false;
            UpdateContent();
            // The back side is always printed directly, without a dialog, even when the front side
            // went through the print dialog.
            base.Print();
            // Set back to true so that later calls start from the front side again.
            _generator.FrontSide = true;
        }
        #endregion
    }
}
