/*
 * Turns HTML markup into an RTF document string by parsing it with HtmlAgilityPack and walking the
 * node tree depth first. Text is escaped into the output, and a few element names map to RTF
 * control words. Formatting elements wrap their children in an RTF group, and block and cell
 * elements append a paragraph or tab mark after them.
 */
using System.Text;
using HtmlAgilityPack;

namespace System.Html
{
    /// <summary>
    /// Converts HTML into RTF: paragraphs, line breaks, list items, bold, italic and underline.
    /// </summary>
    internal static class Html2rtf
    {
        public static string Html2Rtf(string html)
        {
            // The header sets ANSI code page 1252 and one font, Arial, at \fs20; RTF counts font
            // sizes in half points, so this is 10 points. The closing brace is appended even for
            // empty input.
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            if (!string.IsNullOrEmpty(html))
            {
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);
                Write(doc.DocumentNode, rtf);
            }
            return rtf.Append('}').ToString();
        }

        private static void Write(HtmlNode node, StringBuilder rtf)
        {
            if (node.NodeType == HtmlNodeType.Text)
            {
                // Entities are decoded before escaping, so "a &amp; b" is written as "a & b".
                Escape(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text), rtf);
                return;
            }
            if (node.NodeType == HtmlNodeType.Comment || node.Name == "script" || node.Name == "style" || node.Name == "head")
                return;

            string group = null;
            switch (node.Name)
            {
                case "b": case "strong": group = @"\b "; break;
                case "i": case "em": group = @"\i "; break;
                case "u": group = @"\ul "; break;
                // br has no children, so it returns before the group and paragraph steps.
                case "br": rtf.Append(@"\line "); return;
                case "li": rtf.Append(@"\bullet  "); break;
            }
            // The braces limit bold, italic or underline to the children, so b inside i gives {\i
            // {\b text}}.
            if (group != null)
                rtf.Append('{').Append(group);
            foreach (HtmlNode child in node.ChildNodes)
                Write(child, rtf);
            if (group != null)
                rtf.Append('}');

            switch (node.Name)
            {
                case "p": case "div": case "li": case "tr": case "blockquote":
                case "h1": case "h2": case "h3": case "h4": case "h5": case "h6":
                    rtf.Append(@"\par ");
                    break;
                case "td": case "th":
                    rtf.Append(@"\tab ");
                    break;
            }
        }

        private static void Escape(string text, StringBuilder rtf)
        {
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c == '\r' || c == '\n')
                    rtf.Append(' ');
                else if (c > 127)
                    rtf.Append(@"\u").Append((int)(short)c).Append('?');
                else
                    rtf.Append(c);
            }
        }
    }
}
