/*
 * Compresses both of a document's texts and, on the first call only, stores the HTML from before
 * compression and the tag-free text after it as metadata.
 */
namespace Chuletas
{
    static class DocumentTextCompression
    {
        public static void CompressDocument(Document doc, TextCompressor compressor)
        {
            // Read before either text is replaced, so the metadata keeps the uncompressed HTML.
            var txt = doc.Text;

            doc.Text1 = compressor.CompressHtml(doc.Text1);
            doc.Text2 = compressor.CompressHtml(doc.Text2);

            if (!doc.ContainsMetadata("HtmlBeforeCompression"))
            {
                doc.SetMetaData("HtmlBeforeCompression", txt);
                doc.SetMetaData("TextAfterCompression", System.Html.HtmlUtilities.RemoveTags(doc.Text));
            }
        }
    }
}
