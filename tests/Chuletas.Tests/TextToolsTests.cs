/*
 * Tests the text tools on strings and temporary files. It runs the HTML cleaner and formatter on
 * sample word-processor HTML, the cleaner's image copying, the SMS-style compressor at each level
 * and language, and case changes that leave the markup alone. Each test instance gets its own
 * temporary folder, which Dispose removes. Dispose also removes the dictionaries folder, but only
 * when this instance's constructor filled it.
 */
using System;
using System.Html;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Chuletas.Tests
{
    /// <summary>Clean an HTML file, compress a text, change its case.</summary>
    public class TextToolsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "chuletas-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string _dictionaries = Path.Combine(Application.StartupPath, "SmsDictionaries");
        /// <summary>
        /// True only when this instance copied the dictionaries, and only then does Dispose delete
        /// that folder.
        /// </summary>
        private readonly bool _copiedDictionaries;

        public TextToolsTests()
        {
            Directory.CreateDirectory(_folder);
            // The program reads its SMS dictionaries next to the executable; under the test runner
            // that is the runner's folder, so the ones the build copied next to the tested
            // assembly are put there.
            string built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmsDictionaries");
            // Only es.xml is checked: if it is there, nothing is copied, whatever other dictionary
            // files are missing.
            if (!File.Exists(Path.Combine(_dictionaries, "es.xml")))
            {
                Directory.CreateDirectory(_dictionaries);
                foreach (string file in Directory.GetFiles(built))
                    File.Copy(file, Path.Combine(_dictionaries, Path.GetFileName(file)));
                _copiedDictionaries = true;
            }
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
            if (_copiedDictionaries)
                Directory.Delete(_dictionaries, true);
        }

        /// <summary>
        /// Sample word-processor HTML with conditional comments, namespaced tags, style classes,
        /// document properties, a script, a javascript link, an inline handler and list items drawn
        /// as symbol bullets. The test checks that each of these is removed or rewritten.
        /// </summary>
        private const string WordHtml =
            "<!DOCTYPE html>\r\n<html xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\">\r\n" +
            "<head><meta name=Generator content=\"Microsoft Word 15\"><!--[if gte mso 9]><xml><o:DocumentProperties><o:Author>Ana</o:Author></o:DocumentProperties></xml><![endif]-->\r\n" +
            "<style><!-- p.MsoNormal {mso-style-parent:\"\"; margin:0cm;} --></style><script>alert(1)</script></head>\r\n" +
            "<body lang=ES style='tab-interval:35.4pt'><div class=WordSection1>\r\n" +
            "<p class=MsoNormal style='mso-margin-top-alt:auto;color:red'>La <b>c&eacute;lula</b> es la unidad b&aacute;sica<o:p></o:p></p>\r\n" +
            "<!-- comentario de Word -->" +
            "<p class=MsoListParagraph style='text-indent:-18pt;mso-list:l0 level1 lfo1'><![if !supportLists]><span style='font-family:Symbol'>·<span style='font:7.0pt \"Times New Roman\"'>&nbsp;&nbsp; </span></span><![endif]>Primero</p>" +
            "<p class=MsoListParagraph style='text-indent:-18pt;mso-list:l0 level1 lfo1'><![if !supportLists]><span style='font-family:Symbol'>·</span><![endif]>Segundo</p>" +
            "<p class=MsoListParagraph style='text-indent:-18pt;mso-list:l0 level1 lfo1'><![if !supportLists]><span style='font-family:Symbol'>·</span><![endif]><span style='mso-bidi-font-family:Arial'>Tercero</span></p>\r\n" +
            "<p><a href=\"javascript:alert(2)\" onclick=\"x()\">enlace</a> <a href=\"http://example.org/\">web</a></p>\r\n" +
            "</div></body></html>";

        [Fact]
        public void CleanHtmlFileAsTheMainWindowDoes()
        {
            string source = Path.Combine(_folder, "word.html");
            string target = Path.Combine(_folder, "limpio.html");
            File.WriteAllText(source, WordHtml, System.Text.Encoding.UTF8);

            // Main.EventHandlers.cs CleanHtmlClick
            var html = new HtmlAgilityPack.HtmlDocument();
            // DetectEncodingAndLoad reads the file and records its encoding, and the cleaned
            // result is written back in that encoding.
            html.DetectEncodingAndLoad(source);
            new HtmlCleaner { ImagePath = null }.Clean(html);
            string cleanedHtml = new HtmlFormatter { Format = true, SyntaxHighlight = false }.ProcessDocument(html);
            File.WriteAllText(target, cleanedHtml, html.Encoding);

            string cleaned = File.ReadAllText(target);
            // None of the source's markers may survive: comments and conditional blocks, vendor
            // styles and tags, namespace declarations, scripts and handlers, symbol bullets and
            // the document properties.
            foreach (string gone in new[] { "<!", "mso-", "o:p", "xmlns", "MsoNormal", "<style", "<script", "alert", "javascript:", "onclick", "Symbol", "·", "Ana" })
                Assert.DoesNotContain(gone, cleaned);
            // Runs of whitespace become single spaces, so the checks do not depend on the
            // formatter's line breaks and indentation.
            string text = Regex.Replace(cleaned, @"\s+", " ");
            // The paragraph style keeps only its colour, and the entities stay as written. The
            // three bullet paragraphs become one unordered list. The javascript link loses its
            // attributes, while the plain web link keeps its href.
            Assert.Contains("<p style=\"color:red;\">La <b>c&eacute;lula</b> es la unidad b&aacute;sica</p>", text);
            Assert.Contains("<ul> <li>Primero</li> <li>Segundo</li> <li>Tercero</li> </ul>", text);
            Assert.Contains("<a>enlace</a><a href=\"http://example.org/\">web</a>", text);

            // Comments and the doctype of a page that was not cleaned are written as they are.
            string formatted = new HtmlFormatter { SyntaxHighlight = false }.ProcessHtml("<!DOCTYPE html><html><body><!-- nota --><p>Hola</p></body></html>");
            Assert.StartsWith("<!DOCTYPE html>", formatted);
            Assert.Contains("<!-- nota -->", formatted);
            Assert.DoesNotContain("#comment", formatted);
        }

        [Fact]
        public void CleanerCopiesLocalImagesOfUriAndRelativePaths()
        {
            // As FormatWord.Load calls it: images into the temp folder, relative to the file's folder.
            Directory.CreateDirectory(Path.Combine(_folder, "doc_files"));
            string absolute = Path.Combine(_folder, "mi foto.png");
            File.WriteAllBytes(absolute, new byte[] { 1, 2, 3 });
            File.WriteAllBytes(Path.Combine(_folder, "doc_files", "image001.jpg"), new byte[] { 4, 5 });
            string images = Path.Combine(_folder, "images");
            Directory.CreateDirectory(images);
            // Three images: one by absolute file URI with a space in its name, and one vector
            // image element with a relative src into doc_files whose title should become alt. The
            // third points at a file that does not exist.
            string html = "<p><img src=\"" + new Uri(absolute).AbsoluteUri + "\"><v:imagedata src=\"doc_files/image001.jpg\" o:title=\"Esquema\"></v:imagedata>" +
                          "<img src=\"file:///no/such/file.png\"></p>";

            // RelativePath resolves doc_files/image001.jpg against the test folder, and ImagePath
            // is where the copies are written.
            string cleaned = new HtmlCleaner { ImagePath = images, RelativePath = _folder }.Clean(html);

            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(cleaned);
            var imgs = doc.DocumentNode.SelectNodes("//img");
            Assert.Equal(3, imgs.Count);
            // The first two srcs become file URIs into the images folder, pointing at copies with
            // the same bytes. The missing file's src is left unchanged.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(new Uri(imgs[0].GetAttributeValue("src", "")).LocalPath));
            Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(new Uri(imgs[1].GetAttributeValue("src", "")).LocalPath));
            Assert.StartsWith("file://" + images, imgs[0].GetAttributeValue("src", ""));
            Assert.StartsWith("file://" + images, imgs[1].GetAttributeValue("src", ""));
            Assert.Equal("Esquema", imgs[1].GetAttributeValue("alt", ""));
            Assert.Equal("file:///no/such/file.png", imgs[2].GetAttributeValue("src", ""));
        }

        [Fact]
        public void CompressDocumentKeepsTheFirstOriginal()
        {
            var doc = new Document { Text1 = "<p>Te escribo porque <b>también</b> quiero saber que hay para cenar</p>" };
            var compressor = new TextCompressor { Language = "es", Level = CompressionLevel.Low };

            // At the Low level the Spanish text is lowercased, and porque becomes xq, también tb,
            // que q, while the bold tag stays around tb.
            DocumentTextCompression.CompressDocument(doc, compressor);

            Assert.Equal("<p>te escribo xq <b>tb</b> quiero saber q hay para cenar</p>", doc.Text1);
            Assert.Null(doc.Text2);
            // The HTML before compression and the plain text after it are kept as metadata, and
            // Text2 stays null.
            Assert.Equal("<p>Te escribo porque <b>también</b> quiero saber que hay para cenar</p>", doc.GetMetaData("HtmlBeforeCompression"));
            Assert.Equal("te escribo xq tb quiero saber q hay para cenar", doc.GetMetaData("TextAfterCompression"));

            // A second compression at Normal works on the already compressed text, so para becomes
            // pa. The metadata still hold the first compression's values: TextAfterCompression
            // still reads para.
            compressor.Level = CompressionLevel.Normal;
            DocumentTextCompression.CompressDocument(doc, compressor);
            Assert.Equal("<p>te escribo xq <b>tb</b> quiero saber q hay pa cenar</p>", doc.Text1);
            Assert.Equal("te escribo xq tb quiero saber q hay para cenar", doc.GetMetaData("TextAfterCompression"));
        }

        [Fact]
        public void CompressorLevelsLanguagesAndJoinedWords()
        {
            string[] languages = TextCompressor.AvailableLanguages;
            Assert.Contains("es", languages);
            Assert.Contains("en", languages);
            Assert.DoesNotContain("gl", languages);

            const string text = "Thanks for the message, see you tomorrow night";
            // Each level adds to the one before. None only lowercases, and Low swaps words such as
            // thanks, for, see, you and tomorrow. Normal also shortens message to msg, and High
            // also replaces the and night.
            Assert.Equal("thanks for the message, see you tomorrow night", TextCompressor.CompressText(text, CompressionLevel.None, "en"));
            Assert.Equal("thx 4 the message, c u 2moro night", TextCompressor.CompressText(text, CompressionLevel.Low, "en"));
            Assert.Equal("thx 4 the msg, c u 2moro night", TextCompressor.CompressText(text, CompressionLevel.Normal, "en"));
            Assert.Equal("thx 4 da msg, c u 2moro nite", TextCompressor.CompressText(text, CompressionLevel.High, "en"));
            // Called with no language, the Spanish sentence is compressed: at High, información
            // loses letters, es becomes s and querida becomes kerida.
            Assert.Equal("la informacn s muy kerida", TextCompressor.CompressText("La información es muy querida", CompressionLevel.High));

            // JoinWords removes the spaces between words and capitalises each joined word. Hola
            // que tal becomes HolaQTal once que is shortened to q. Entities are decoded, so
            // Canci&oacute;n buena gives CanciónBuena.
            var joiner = new TextCompressor { Language = "es", Level = CompressionLevel.Low, JoinWords = true };
            Assert.Equal("<p>HolaQTal.</p>", joiner.CompressHtml("<p>Hola que tal.</p>"));
            Assert.Equal("<p>CanciónBuena</p>", joiner.CompressHtml("<p>Canci&oacute;n buena</p>"));
        }

        [Fact]
        public void TextCaseChangesOnlyTheTextOfTheHtml()
        {
            const string html = "<p class=\"Nota\">Hola <b>Mundo</b>&nbsp;&amp; más &lt;3</p>";

            // Only the text changes: the class value Nota keeps its case, &nbsp; comes out as the
            // U+00A0 character, and &amp; and &lt; stay encoded. On this input AlternateUpperLower
            // inverts each letter's case, e.g. Hola becomes hOLA and más becomes MÁS.
            Assert.Equal("<p class=\"Nota\">HOLA <b>MUNDO</b>\u00A0&amp; MÁS &lt;3</p>", TextCase.DoHtmlTransformation(html, CaseTransformation.AllUpper));
            Assert.Equal("<p class=\"Nota\">hola <b>mundo</b>\u00A0&amp; más &lt;3</p>", TextCase.DoHtmlTransformation(html, CaseTransformation.AllLower));
            Assert.Equal("<p class=\"Nota\">hOLA <b>mUNDO</b>\u00A0&amp; MÁS &lt;3</p>", TextCase.DoHtmlTransformation(html, CaseTransformation.AlternateUpperLower));
        }
    }
}
