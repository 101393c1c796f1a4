/*
 * Shows one web search hit as a card with its title, summary and a link to its web page, and
 * raises DownloadDocument carrying that hit when the download link is clicked.
 */
using System;
using System.Drawing;

namespace Chuletas.UI
{
    using Web;

    internal partial class WebSearchResult : System.Windows.Forms.UserControl
    {
        public event EventHandler<DownloadDocumentEventArgs> DownloadDocument;

        private readonly WebDocument _doc;

        public WebSearchResult(WebDocument doc)
        {
            this.InitializeComponent();
            // Transparent back colour support must be enabled before BackColor is set to
            // Transparent, since WinForms rejects that colour otherwise.
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;

            this._doc = doc;
            this.titleLabel.Text = doc.Title;
            this.summaryLabel.Text = doc.Summary;
            this.openWebVersion.Url = doc.Url;
        }

        private void DownloadDocument_Click(object sender, EventArgs e)
        {
            // Nothing happens when no handler is attached.
            if (DownloadDocument != null)
            {
                DownloadDocument(this, new DownloadDocumentEventArgs(_doc));
            }
        }

        private void PaintControl(Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws a grey separator along the bottom edge, inset 15 pixels on each side.
            using (var pen = new Pen(Color.FromArgb(184, 184, 184)))
                e.Graphics.DrawLine(pen, 15, this.Height - 1, this.Width - 15, this.Height - 1);
        }
    }

    /// <summary>
    /// Carries the search hit whose download was requested.
    /// </summary>
    internal class DownloadDocumentEventArgs : EventArgs
    {
        public DownloadDocumentEventArgs(WebDocument d)
        {
            Document = d;
        }
        public WebDocument Document { get; private set; }
    }
}
