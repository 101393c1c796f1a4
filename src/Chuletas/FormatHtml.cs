using System;
using System.IO;
using System.Text;
using HtmlAgilityPack;
using System.Html;
using Chuletas.Web;

namespace Chuletas
{
    class FormatHtml
    {
        /// <summary>
        /// With applyStyles, the saved body is the full generated sheet markup. Without it, the
        /// body is the raw text and only the style sheet is written. Images are embedded as base64
        /// unless embedImages is false.
        /// </summary>
        public static void Save(Document doc, string path, bool applyStyles = false, bool embedImages = true)
        {
            string css, body;

            if (applyStyles)
            {
                DocumentGenerator dg = new DocumentGenerator(doc, GenerationMode.StyledHtml);
                css = dg.GenerateStyle();
                body = dg.GenerateBodyHtml();
            }
            else
            {
                css = Style.GetCSS(doc.Style);
                body = doc.Text;
            }

            // The title and enum values are written without escaping; the tags are HTML-encoded, so a
            // quote can't close their attribute. Load reads these same meta names back, so the names
            // must stay in step with it.
            string content = string.Format(@"<html>
<head>
    <meta http-equiv=""Content-Type"" content=""text/html; charset=UTF-8"" />
    <title>{0}</title>
    <meta name=""keywords"" content=""{1}"" />
    <meta http-equiv=""content-language"" content=""{2}"" /> 
    <meta name=""Chuletas.Materia"" content=""{3}"" />
    <meta name=""Chuletas.Curso"" content=""{4}"" />
    <style>
        {5}
    </style>
</head>
<body>
    {6}
</body>
</html>", doc.Title, HtmlDocument.HtmlEncode(doc.Tags ?? string.Empty), (doc.Language != null ? doc.Language.Value : string.Empty), (doc.Subject != null ? doc.Subject.Value.ToString() : string.Empty), (doc.Course != null ? doc.Course.Value.ToString() : string.Empty), css, body);

            File.WriteAllText(path,
                              embedImages ? HtmlImages.EncodeBase64Images(content, false) : content,
                              Encoding.UTF8);
        }

        /// <summary>
        /// Missing tags or empty content attributes leave the Document's default values in place. A
        /// Subject or Course that is not a number is looked up as -1.
        /// </summary>
        public static Document Load(string path)
        {
            Document doc = new Document();

            HtmlDocument hap = new HtmlDocument();
            HtmlNode node;
            hap.DetectEncodingAndLoad(path);

            HtmlNodeCollection imgs = hap.DocumentNode.SelectNodes("//img[@src]");
            if (imgs != null)
            {
                foreach (HtmlNode img in imgs)
                {
                    try
                    {
                        string src = img.Attributes["src"].Value;

                        // Relative image paths are resolved against the folder of the loaded file,
                        // so images still show once the body is shown elsewhere. A src that cannot
                        // be parsed is left unchanged.
                        if (!new Uri(src, UriKind.RelativeOrAbsolute).IsAbsoluteUri)
                        {
                            //La ruta es relativa
                            img.Attributes["src"].Value = new Uri(Path.Combine(Path.GetDirectoryName(path), src)).ToString();
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }

            node = hap.DocumentNode.SelectSingleNode("//body");
            // Only the body goes into Text1, so a saved two-sided sheet comes back with all of its
            // markup on one side. It is cleaned of script as a .cht's text is.
            doc.Text1 = (node != null ? System.Html.HtmlUtilities.CleanXSS(node.InnerHtml) : doc.Text1);

            node = hap.DocumentNode.SelectSingleNode("//title");
            // The title is de-entitized because it was stored as HTML text.
            doc.Title = (node != null ? HtmlEntity.DeEntitize(node.InnerText) : doc.Title);

            node = hap.DocumentNode.SelectSingleNode("//meta[@http-equiv='content-language']");
            if (node != null)
            {
                var attr = node.Attributes["content"];
                if (attr != null && !string.IsNullOrEmpty(attr.Value))
                    doc.Language = WebLanguage.GetByValue(attr.Value);
            }

            node = hap.DocumentNode.SelectSingleNode("//meta[@name='keywords']");
            if (node != null)
            {
                var attr = node.Attributes["content"];
                if (attr != null && !string.IsNullOrEmpty(attr.Value))
                    doc.Tags = HtmlEntity.DeEntitize(attr.Value);
            }

            node = hap.DocumentNode.SelectSingleNode("//meta[@name='Chuletas.Materia']");
            if (node != null)
            {
                var attr = node.Attributes["content"];
                if (attr != null && !string.IsNullOrEmpty(attr.Value))
                    doc.Subject = WebSubject.GetByValue(ParseInt(attr.Value));
            }

            node = hap.DocumentNode.SelectSingleNode("//meta[@name='Chuletas.Curso']");
            if (node != null)
            {
                var attr = node.Attributes["content"];
                if (attr != null && !string.IsNullOrEmpty(attr.Value))
                    doc.Course = WebCourse.GetByValue(ParseInt(attr.Value));
            }

            return doc;
        }

        private static int ParseInt(string txt)
        {
            int value;
            return int.TryParse(txt, out value) ? value : -1;
        }
    }
}
