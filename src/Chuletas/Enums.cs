namespace Chuletas
{
    /// <summary>What a DocumentGenerator writes the sheet for.</summary>
    internal enum GenerationMode
    {
        Preview,
        Print,
        StyledHtml
    }

    /// <summary>The formats a Document can be saved in.</summary>
    internal enum DocumentFormat
    {
        Cht,
        Word,
        Pdf,
        Html,
        StyledHtml
    }
}
