/*
 * Text operations on HTML strings, built on parsing with HtmlAgilityPack and walking the node
 * tree. They extract plain text with or without line breaks at blocks, compare two markups through
 * a canonical rewrite, strip code-running parts and convert RTF into HTML. The recursive
 * AppendText serves RemoveTags, RemoveTagsFormat and HasText alike. RTF goes through the nested
 * RtfReader, which splits the text into tokens with one regular expression and keeps a stack of
 * formatting states, one per open group, while it builds paragraph HTML. The text-returning
 * methods give an empty string for null or empty input, except CleanXSS, which returns it
 * unchanged.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace System.Html
{
    /// <summary>
    /// Text helpers for the HTML of the documents.
    /// </summary>
    internal static class HtmlUtilities
    {
        /// <summary>
        /// Elements after which RemoveTagsFormat puts a line break, matched ignoring case; br is
        /// listed, so "a&lt;br&gt;b" gives "a\nb".
        /// </summary>
        private static readonly HashSet<string> BlockElements = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "p", "div", "br", "li", "ul", "ol", "h1", "h2", "h3", "h4", "h5", "h6", "tr", "td", "th",
            "table", "blockquote", "pre", "hr", "dt", "dd", "caption", "address"
        };

        /// <summary>
        /// Whether two HTML texts hold the same content, whatever the case of the tags, the order
        /// and quoting of the attributes or the white space between them.
        /// </summary>
        public static bool SameText(string a, string b)
        {
            // Null and empty both normalize to the empty string, so they count as the same. <P
            // class='a' id=b>x</P> and <p id="b" class="a">x</p> both become "<p class=a id=b> x
            // </p>".
            return Normalize(a) == Normalize(b);
        }

        /// <summary>Whether the HTML shows any text or image.</summary>
        public static bool HasText(this string html)
        {
            if (string.IsNullOrEmpty(html))
                return false;
            // An img anywhere counts as content even without text. Non-breaking spaces are made
            // plain before trimming, so a body of only &nbsp; counts as empty.
            HtmlDocument doc = Parse(html);
            return doc.DocumentNode.SelectSingleNode("//img") != null
                   || RemoveTags(doc.DocumentNode).Replace('\u00A0', ' ').Trim().Length > 0;
        }

        /// <summary>The text of the HTML, without tags and with its entities decoded.</summary>
        public static string RemoveTags(string html)
        {
            return string.IsNullOrEmpty(html) ? string.Empty : RemoveTags(Parse(html).DocumentNode);
        }

        /// <summary>
        /// The text of the HTML, without tags and with entities decoded, with a line break where a
        /// block element (paragraph, line break, list item, cell...) separates the words.
        /// </summary>
        public static string RemoveTagsFormat(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            StringBuilder text = new StringBuilder();
            // Nested blocks each add their own break: "<ul><li>x</li></ul>" gives "x\n\n", one for
            // li and one for ul.
            AppendText(Parse(html).DocumentNode, text, true);
            return text.ToString();
        }

        /// <summary>
        /// Converts an RTF text into HTML: paragraphs, line breaks, bold, italic and underline.
        /// encoding is the code page of the \'hh characters; null takes the one the RTF names, or
        /// Windows-1252. A text that is not RTF is returned as escaped HTML.
        /// </summary>
        public static string Rtf2Html(string rtf, Encoding encoding)
        {
            if (string.IsNullOrEmpty(rtf))
                return string.Empty;
            // White space may come before the {\rtf signature; any other text is escaped and shown
            // as it is, with each CRLF or LF becoming a br.
            if (!rtf.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
                return Escape(rtf).Replace("\r\n", "<br />").Replace("\n", "<br />");
            // A new reader for each call, since the reader holds the output buffers and the
            // encoding found in the text.
            return new RtfReader(rtf, encoding).ToHtml();
        }

        /// <summary>
        /// Removes what could run code from the HTML: script, object, embed and frame elements,
        /// on* event attributes and javascript:/vbscript: URLs. Data URIs of images stay.
        /// </summary>
        public static string CleanXSS(string html)
        {
            return HtmlHelpers.ProcessStringHtml(html, doc =>
            {
                // SelectNodes gives null rather than an empty collection when nothing matches,
                // hence the check.
                var nodes = doc.DocumentNode.SelectNodes("//script|//object|//embed|//iframe|//frame|//frameset|//applet");
                if (nodes != null)
                {
                    foreach (HtmlNode node in nodes)
                        node.Remove();
                }
                // This runs after the removals, so attributes of removed elements are never
                // visited.
                foreach (HtmlNode node in doc.DocumentNode.Descendants())
                {
                    // The attributes are copied to a list so that removing one doesn't change the
                    // collection being enumerated.
                    foreach (HtmlAttribute attribute in new List<HtmlAttribute>(node.Attributes))
                    {
                        // Entities are decoded and all white space is removed before the prefix
                        // test, so a value such as " javascript:f()" with a leading space still
                        // matches.
                        string value = Regex.Replace(HtmlEntity.DeEntitize(attribute.Value ?? string.Empty), @"\s", string.Empty);
                        // Any attribute whose name begins with on is dropped, whatever its value.
                        if (attribute.Name.StartsWith("on", StringComparison.OrdinalIgnoreCase)
                            || value.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)
                            || value.StartsWith("vbscript:", StringComparison.OrdinalIgnoreCase))
                        {
                            node.Attributes.Remove(attribute);
                        }
                    }
                }
            });
        }

        private static string Escape(string text)
        {
            // The ampersand goes first; otherwise the & of each new &lt; would be encoded again.
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        private static HtmlDocument Parse(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            return doc;
        }

        private static string RemoveTags(HtmlNode node)
        {
            StringBuilder text = new StringBuilder();
            // Without block breaks, the words of adjacent blocks join: "<p>a</p><p>b</p>" gives
            // "ab".
            AppendText(node, text, false);
            return text.ToString();
        }

        private static void AppendText(HtmlNode node, StringBuilder text, bool breakBlocks)
        {
            if (node.NodeType == HtmlNodeType.Text)
            {
                text.Append(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text));
                return;
            }
            // Comments, scripts and styles add nothing, their content included.
            if (node.NodeType == HtmlNodeType.Comment || node.Name == "script" || node.Name == "style")
                return;
            foreach (HtmlNode child in node.ChildNodes)
                AppendText(child, text, breakBlocks);
            // The break comes after the children, so it separates this block from whatever
            // follows.
            if (breakBlocks && BlockElements.Contains(node.Name))
                text.Append('\n');
        }

        /// <summary>The markup rewritten in one canonical form, for comparisons.</summary>
        private static string Normalize(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            StringBuilder result = new StringBuilder();
            Normalize(Parse(html).DocumentNode, result);
            // White space is collapsed last, so the spaces added around tags and the text's own
            // spacing count the same: "a  b" and "a\nb" both give "a b".
            return Regex.Replace(result.ToString(), @"\s+", " ").Trim();
        }

        private static void Normalize(HtmlNode node, StringBuilder result)
        {
            switch (node.NodeType)
            {
                // Text is decoded and non-breaking spaces are made plain, so &nbsp; and a space
                // compare equal.
                case HtmlNodeType.Text:
                    result.Append(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text).Replace('\u00A0', ' '));
                    return;
                case HtmlNodeType.Comment:
                    return;
                case HtmlNodeType.Element:
                    // Attribute names are lower-cased and values are decoded and trimmed. The
                    // pairs are then sorted ordinally, so order and quoting don't matter. An
                    // element without attributes gives "<br >".
                    List<string> attributes = new List<string>();
                    foreach (HtmlAttribute attribute in node.Attributes)
                        attributes.Add(attribute.Name.ToLowerInvariant() + "=" + HtmlEntity.DeEntitize(attribute.Value ?? string.Empty).Trim());
                    attributes.Sort(StringComparer.Ordinal);
                    result.Append(" <").Append(node.Name.ToLowerInvariant()).Append(' ').Append(string.Join(" ", attributes)).Append("> ");
                    break;
            }
            // The document node writes no tag of its own, only its children.
            foreach (HtmlNode child in node.ChildNodes)
                Normalize(child, result);
            // A closing tag is written for every element, void ones included, so both sides of a
            // comparison get it alike.
            if (node.NodeType == HtmlNodeType.Element)
                result.Append(" </").Append(node.Name.ToLowerInvariant()).Append("> ");
        }

        /// <summary>Reads an RTF text group by group and writes its content as HTML.</summary>
        private class RtfReader
        {
            /// <summary>
            /// The alternatives in group order are: 1 and 2, a control word with its optional
            /// signed number, taking one delimiting space; 3, a hex byte \'hh; 4, a control symbol,
            /// meaning a backslash and any one character, newline included; 5, a brace; 6, a run of
            /// plain text. Bare line breaks match the last, ungrouped alternative and are dropped.
            /// </summary>
            private static readonly Regex Token = new Regex(@"\\([a-zA-Z]+)(-?\d+)? ?|\\'([0-9a-fA-F]{2})|\\(.)|([{}])|([^\\{}\r\n]+)|[\r\n]+", RegexOptions.Singleline);

            /// <summary>
            /// Control words that start groups whose content is not body text; meeting one marks
            /// the current group as skipped up to its closing brace.
            /// </summary>
            private static readonly HashSet<string> Destinations = new HashSet<string>
            {
                "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "headerl", "headerr",
                "footerl", "footerr", "listtable", "listoverridetable", "rsidtbl", "generator", "themedata",
                "colorschememapping", "latentstyles", "datastore", "xmlnstbl", "fldinst", "object", "filetbl",
                "revtbl", "footnote", "bkmkstart", "bkmkend", "nonshppict", "shppict", "mmathPr", "pgdsctbl"
            };

            private readonly string _rtf;
            /// <summary>
            /// Not readonly: \ansicpg sets it when the caller gave no encoding.
            /// </summary>
            private Encoding _encoding;
            /// <summary>
            /// _paragraph collects the current paragraph's HTML until EndParagraph moves it into
            /// _html inside a p.
            /// </summary>
            private readonly StringBuilder _html = new StringBuilder();
            private readonly StringBuilder _paragraph = new StringBuilder();

            /// <summary>
            /// A value type, so pushing it at { stores a copy and popping it at } brings back
            /// exactly the enclosing group's formatting.
            /// </summary>
            private struct State
            {
                public bool Skip, Bold, Italic, Underline;
                public int UnicodeSkip;
            }

            public RtfReader(string rtf, Encoding encoding)
            {
                _rtf = rtf;
                _encoding = encoding;
            }

            public string ToHtml()
            {
                Stack<State> stack = new Stack<State>();
                State state = new State { UnicodeSkip = 1 };
                int skipChars = 0;
                // True right after an opening brace, so that \* is recognised only as the first
                // token of a group.
                bool groupStart = false;
                // Consecutive \'hh bytes gather here and are decoded together, so a character of a
                // multi-byte code page that is split over two escapes comes out whole.
                List<byte> bytes = new List<byte>();

                foreach (Match m in Token.Matches(_rtf))
                {
                    if (m.Groups[3].Success)
                    {
                        if (skipChars > 0) { skipChars--; continue; }
                        if (!state.Skip) bytes.Add(Convert.ToByte(m.Groups[3].Value, 16));
                        continue;
                    }
                    // Any other token ends a run of hex bytes. The bytes are decoded with the
                    // state they were written in, before a brace can change it.
                    FlushBytes(bytes, state);
                    if (m.Groups[5].Success)
                    {
                        if (m.Value == "{")
                        {
                            stack.Push(state);
                            groupStart = true;
                        }
                        else if (stack.Count > 0)
                        {
                            // An unmatched closing brace keeps the current state.
                            state = stack.Pop();
                        }
                        // A brace ends any pending fallback characters.
                        skipChars = 0;
                        continue;
                    }
                    bool wasGroupStart = groupStart;
                    groupStart = false;
                    if (m.Groups[1].Success)
                    {
                        string word = m.Groups[1].Value;
                        // Without a number, param is -1 and the word counts as on; with a number,
                        // only 0 turns it off. So \b and \b1 set bold, and \b0 clears it.
                        int param = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : -1;
                        bool on = !m.Groups[2].Success || param != 0;
                        if (Destinations.Contains(word))
                        {
                            // Skip lives in the group's state, so popping at the group's closing
                            // brace ends the skipping.
                            state.Skip = true;
                            continue;
                        }
                        // Inside a skipped group every other control word is ignored too, so font
                        // or style tables cannot change the formatting.
                        if (state.Skip)
                            continue;
                        switch (word)
                        {
                            case "ansicpg":
                                // The caller's encoding wins over \ansicpg. An unknown code page
                                // leaves null, and FlushBytes then uses Windows-1252.
                                if (_encoding == null)
                                {
                                    try { _encoding = Encoding.GetEncoding(param); }
                                    catch (Exception) { _encoding = null; }
                                }
                                break;
                            case "b": state.Bold = on; break;
                            case "i": state.Italic = on; break;
                            case "ul": state.Underline = on; break;
                            case "ulnone": state.Underline = false; break;
                            case "plain": state.Bold = state.Italic = state.Underline = false; break;
                            case "par": EndParagraph(); break;
                            // The break goes straight into the paragraph, outside any b, i or u
                            // wrapping.
                            case "line": _paragraph.Append("<br />"); break;
                            case "tab": Append("\t", state); break;
                            case "emdash": Append("\u2014", state); break;
                            case "endash": Append("\u2013", state); break;
                            case "bullet": Append("\u2022", state); break;
                            case "lquote": Append("\u2018", state); break;
                            case "rquote": Append("\u2019", state); break;
                            case "ldblquote": Append("\u201C", state); break;
                            case "rdblquote": Append("\u201D", state); break;
                            case "uc": state.UnicodeSkip = Math.Max(0, param); break;
                            case "u":
                                Append(((char)(param < 0 ? param + 65536 : param)).ToString(), state);
                                skipChars = state.UnicodeSkip;
                                break;
                        }
                    }
                    else if (m.Groups[4].Success)
                    {
                        string symbol = m.Groups[4].Value;
                        // \* right after a brace marks an optional destination whose whole group
                        // is skipped. \~ becomes a non-breaking space and \_ a hyphen, and a
                        // backslash before a line break ends the paragraph.
                        if (symbol == "*" && wasGroupStart)
                            state.Skip = true;
                        else if (!state.Skip && (symbol == "\\" || symbol == "{" || symbol == "}"))
                            Append(symbol, state);
                        else if (!state.Skip && symbol == "~")
                            Append("\u00A0", state);
                        else if (!state.Skip && symbol == "_")
                            Append("-", state);
                        else if (symbol == "\r" || symbol == "\n")
                            EndParagraph();
                    }
                    else if (m.Groups[6].Success)
                    {
                        string text = m.Groups[6].Value;
                        if (skipChars > 0)
                        {
                            // Only as many fallback characters are cut from the start of the run
                            // as it holds; the rest carry over to the next token.
                            int n = Math.Min(skipChars, text.Length);
                            text = text.Substring(n);
                            skipChars -= n;
                        }
                        if (!state.Skip && text.Length > 0)
                            Append(text, state);
                    }
                }
                // Text after the last \par still becomes a paragraph.
                if (_paragraph.Length > 0)
                    EndParagraph();
                return _html.ToString();
            }

            private void FlushBytes(List<byte> bytes, State state)
            {
                if (bytes.Count == 0)
                    return;
                // Windows-1252 is used when neither the caller nor the RTF named a code page.
                Append((_encoding ?? Encoding.GetEncoding(1252)).GetString(bytes.ToArray()), state);
                bytes.Clear();
            }

            private void Append(string text, State state)
            {
                // Each run is escaped and then wrapped in u, then i, then b, so a bold italic run
                // gives <b><i>text</i></b>.
                string html = Escape(text);
                if (state.Underline) html = "<u>" + html + "</u>";
                if (state.Italic) html = "<i>" + html + "</i>";
                if (state.Bold) html = "<b>" + html + "</b>";
                _paragraph.Append(html);
            }

            private void EndParagraph()
            {
                // Runs with the same format that follow each other are joined by removing each
                // directly adjacent closing and opening pair: "<b>a</b><b>b</b>" becomes
                // "<b>ab</b>".
                string paragraph = Regex.Replace(_paragraph.ToString(), @"</(b|i|u)><\1>", string.Empty);
                // An empty paragraph gets &nbsp;, so the blank line it stands for is not an empty
                // p.
                _html.Append("<p>").Append(paragraph.Length > 0 ? paragraph : "&nbsp;").Append("</p>");
                _paragraph.Length = 0;
            }
        }
    }
}
