/*
 * Replaces the browser's own right-click menu with KryptonContextMenu by hooking each loaded
 * document's ContextMenuShowing event.
 */
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// WebBrowserEx whose right-click menu is a KryptonContextMenu instead of the browser's own.
    /// </summary>
    public class KryptonWebBrowserEx : WebBrowserEx
    {
        public KryptonWebBrowserEx()
        {
            DocumentCompleted += HookDocument;
        }

        public KryptonContextMenu KryptonContextMenu { get; set; }

        private void HookDocument(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (Document == null)
                return;

            // Removing first keeps repeated DocumentCompleted events for the same document from
            // attaching the handler twice.
            Document.ContextMenuShowing -= ShowContextMenu;
            Document.ContextMenuShowing += ShowContextMenu;
        }

        private void ShowContextMenu(object sender, HtmlElementEventArgs e)
        {
            if (KryptonContextMenu == null)
                return;

            // Setting ReturnValue to false suppresses the browser's built-in menu; with no
            // KryptonContextMenu set, that menu still shows.
            e.ReturnValue = false;
            KryptonContextMenu.Show(this, e.ClientMousePosition);
        }
    }
}
