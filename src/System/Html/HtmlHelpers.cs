using System.IO;
using HtmlAgilityPack;

namespace System.Html
{
    /// <summary>
    /// Small helpers shared by the HTML processors.
    /// </summary>
    internal static class HtmlHelpers
    {
        /// <summary>
        /// Parses the HTML, lets process change the tree and returns the resulting markup. Null or
        /// empty HTML is returned as it is.
        /// </summary>
        public static string ProcessStringHtml(string html, Action<HtmlDocument> process)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            process(doc);
            return doc.DocumentNode.OuterHtml;
        }

        /// <summary>
        /// A path in folder, named prefix plus a number, that no file uses yet. The extension may
        /// be given with or without its dot.
        /// </summary>
        public static string FindEmptyPath(string folder, string prefix, string extension)
        {
            extension = string.IsNullOrEmpty(extension) ? string.Empty : "." + extension.TrimStart('.');
            string path;
            int i = 0;
            do
            {
                path = Path.Combine(folder, prefix + i++ + extension);
            }
            while (File.Exists(path) || Directory.Exists(path));
            return path;
        }

        /// <summary>Puts the children of node in its place, then removes the node.</summary>
        public static void ReplaceByChilds(HtmlNode node)
        {
            HtmlNode parent = node.ParentNode;
            int index = parent.ChildNodes.IndexOf(node);
            foreach (HtmlNode child in new Collections.Generic.List<HtmlNode>(node.ChildNodes))
            {
                child.Remove();
                parent.ChildNodes.Insert(index++, child);
            }
            node.Remove();
        }

        /// <summary>
        /// The markup of node (only of its children when contentOnly) written anew from the tree,
        /// so changes such as renamed elements are in it.
        /// </summary>
        public static string OuterHtmlUpdated(HtmlNode node, bool contentOnly)
        {
            using (StringWriter writer = new StringWriter())
            {
                if (contentOnly)
                    node.WriteContentTo(writer);
                else
                    node.WriteTo(writer);
                return writer.ToString();
            }
        }
    }
}
