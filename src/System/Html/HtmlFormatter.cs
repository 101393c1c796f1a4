using System.Collections.Generic;
using System.Text;
using HtmlAgilityPack;

namespace System.Html
{
    /// <summary>
    /// The html formatter.
    /// </summary>
    internal class HtmlFormatter
    {
        /// <summary>
        /// The _inline elements.
        /// </summary>
        private readonly List<string> _inlineElements;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlFormatter"/> class.
        /// </summary>
        public HtmlFormatter()
        {
            // By default output uses four-space indentation, and formatting and highlighting are
            // both on.
            TabString = "    ";
            Format = true;
            SyntaxHighlight = true;

            // These elements are not given their own line or indentation; names are matched
            // exactly.
            _inlineElements = new List<string>
                                  {
                                      "a", 
                                      "img", 
                                      "span", 
                                      "b", 
                                      "i", 
                                      "u", 
                                      "strong", 
                                      "em", 
                                      "strike", 
                                      "big", 
                                      "small", 
                                      "cite", 
                                      "code", 
                                      "abbr", 
                                      "acronym", 
                                      "sub", 
                                      "sup", 
                                      "dfn", 
                                      "font", 
                                  };
        }

        /// <summary>
        /// Gets or sets TabString.
        /// </summary>
        public string TabString { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Format.
        /// </summary>
        public bool Format { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SyntaxHighlight.
        /// </summary>
        public bool SyntaxHighlight { get; set; }

        #region Public methods
        /// <summary>
        /// Processes the HTML.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <returns>The processed HTML.</returns>
        public string ProcessHtml(string html)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);

            return ProcessDocument(doc);
        }

        /// <summary>
        /// Processes the document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>The processed document.</returns>
        public string ProcessDocument(HtmlDocument doc)
        {
            // With Format off, the markup is returned as loaded, but highlighting still applies.
            var result = Format ? Indent(doc) : doc.DocumentNode.OuterHtml;

            if (SyntaxHighlight)
            {
                result = Highlight(result);
            }

            return result;
        }
        #endregion

        #region Indent
        /// <summary>
        /// Indents the specified doc.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <returns>The formatted HTML.</returns>
        private string Indent(HtmlDocument doc)
        {
            // Each block element writes a line break before and after, so two adjacent siblings
            // leave "\r\n\r\n". Replacing that once collapses the pair to a single break.
            return FormatNodes(doc.DocumentNode.ChildNodes, 0).Replace("\r\n\r\n", "\r\n").Trim();
        }

        /// <summary>
        /// Formats the nodes.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <param name="level">The level.</param>
        /// <returns>Formatted nodes.</returns>
        private string FormatNodes(HtmlNodeCollection nodes, int level)
        {
            var result = new StringBuilder();

            foreach (HtmlNode node in nodes)
            {
                if (node is HtmlTextNode)
                {
                    // Whitespace-only text is dropped so the original line breaks do not mix with
                    // this method's indentation.
                    if (node.InnerHtml.Trim().Length > 0)
                    {
                        result.Append(node.InnerHtml);
                    }
                }
                else if (node is HtmlCommentNode)
                {
                    // Comments and the doctype are written as they are.
                    result.Append(node.OuterHtml);
                }
                else
                {
                    bool isInline = _inlineElements.Contains(node.Name);

                    if (!isInline)
                    {
                        result.Append("\r\n");
                        for (int i = 0; i < level; i++)
                        {
                            result.Append(TabString);
                        }
                    }

                    result.Append("<" + node.Name);
                    foreach (HtmlAttribute a in node.Attributes)
                    {
                        result.Append(" " + a.Name + "=\"" + a.Value + "\"");
                    }

                    if (node.ChildNodes.Count > 0)
                    {
                        // An element holding only text stays on one line, with its line breaks
                        // turned into spaces.
                        if (node.ChildNodes.Count == 1 && node.ChildNodes[0] is HtmlTextNode)
                        {
                            result.Append(">" + node.ChildNodes[0].InnerHtml.Replace("\r\n", " ") + "</" + node.Name + ">");
                        }
                        else
                        {
                            result.Append(">");
                            string children = FormatNodes(node.ChildNodes, level + 1);
                            result.Append(children);

                            // The closing tag is indented only on a line of its own.
                            if (!isInline && children.EndsWith("\r\n"))
                            {
                                for (int i = 0; i < level; i++)
                                {
                                    result.Append(TabString);
                                }
                            }

                            result.Append("</" + node.Name + ">");
                        }
                    }
                    else
                    {
                        // HtmlAgilityPack's void elements, e.g. br, img and hr, are written
                        // self-closed. Any other childless element gets an explicit closing tag.
                        if (HtmlNode.IsEmptyElement(node.Name))
                        {
                            result.Append("/>");
                        }
                        else
                        {
                            result.Append("></" + node.Name + ">");
                        }
                    }

                    if (!isInline)
                    {
                        result.Append("\r\n");
                    }
                }
            }

            return result.ToString();
        }
        #endregion

        #region SyntaxHighlighting
        /// <summary>
        /// Highlights the specified HTML.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <returns>The highlighted HTML.</returns>
        private static string Highlight(string html)
        {
            // Escaping first makes the whole markup display as text; the patterns below match the
            // escaped entities.
            html = EscapeHTML(html);

            // Highlight elements
            html = System.Text.RegularExpressions.Regex.Replace(
                html, "(&lt;/|&lt;)(\\w+)", "$1<span style='color:#A31515'>$2</span>");

            // Highlight Atributes
            html = System.Text.RegularExpressions.Regex.Replace(
                html, "(\\w+)(=&quot;.*?&quot;)", "<span style='color:red'>$1</span><span style='color:blue'>$2</span>");

            // Highlight Brackets
            html = System.Text.RegularExpressions.Regex.Replace(html, "&lt;/|/&gt;|&lt;|&gt;", "<span style='color:blue'>$0</span>");

            return html;
        }

        /// <summary>
        /// Escapes the HTML.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <returns>The escaped HTML.</returns>
        private static string EscapeHTML(string html)
        {
            // "&" must be replaced first. Otherwise the "&" in each "&quot;", "&lt;" and "&gt;"
            // just written would become "&amp;". This relies on the entries being enumerated in
            // the order written.
            var toReplace = new Dictionary<string, string>
                                {
                                    { "&", "&amp;" }, 
                                    { "\"", "&quot;" }, 
                                    { "<", "&lt;" }, 
                                    { ">", "&gt;" }, 
                                };


            // Existing entities are decoded first so they are escaped once, not twice: "a &amp; b"
            // becomes "a & b" and then "a &amp; b".
            html = HtmlEntity.DeEntitize(html);

            foreach (var keypair in toReplace)
            {
                html = html.Replace(keypair.Key, keypair.Value);
            }

            return html;
        }

        #endregion
    }
}
