using System;
using System.Windows.Forms;

namespace Chuletas.UI
{
    /// <summary>Horizontal alignment of the paragraphs under the selection.</summary>
    public enum Alignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    /// <summary>How the clipboard content is inserted; Normal is the plain Paste().</summary>
    public enum PasteMode
    {
        Normal,
        AsText,
        IgnoreFontSizes
    }

    /// <summary>Long editor operation being done; None clears the status.</summary>
    public enum Operation
    {
        None,
        Pasting,
        ProcessingDragDrop
    }

    /// <summary>Side of the sheet being edited: Document.Text1 or Document.Text2.</summary>
    public enum DocumentSide
    {
        Front,
        Back
    }

    /// <summary>Contextual ribbon tabs; the names are the ribbon contexts' ContextName.</summary>
    public enum Context
    {
        Image = 0,
        Table,
        Hyperlink,
        Abbreviation
    }

    internal delegate void DocumentClosingHandler(object sender, CancelEventArgs<Document> e);

    internal delegate void DocumentHandler(object sender, EventArgs<Document> e);

    internal delegate void LoadExternalFileEventHandler(object sender, EventArgs<string> e);

    internal delegate void ElementSelectedHandler(object sender, EventArgs<HtmlElement> e);
}
