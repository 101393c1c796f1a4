/*
 * Round-trips a Document through the cht, html, styled html and rtf formats on disk, and checks
 * which properties survive each one. xUnit builds a new instance for every test, so each test gets
 * its own GUID-named temp folder. The constructor creates that folder and Dispose deletes it with
 * everything written into it. MakeDocument builds a fully populated sheet that the save tests
 * compare with what Document.Load reads back. Other tests write hand-made XmlConfig, html or rtf
 * files to check defaults, script stripping and RTF decoding.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Chuletas.Properties;
using Chuletas.Web;
using Xunit;

namespace Chuletas.Tests
{
    public class FormatTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives the GUID as 32 hex digits with no hyphens or braces, so it joins
        /// the prefix as a plain folder name.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "chuletas-tests-" + Guid.NewGuid().ToString("N"));

        public FormatTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The true flag also removes the sheets and the PNG the test wrote; without it, Delete
            // throws on a folder that is not empty.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Every property gets a non-default value (zoom 0.7, spacing 1.2, no contour box, fixed
        /// size, a cream colour), so a format that drops one shows up as a mismatch. The accented
        /// title and tags check text encoding. Subject, course and language come from lookup
        /// tables, so the loaded values can be compared by reference.
        /// </summary>
        private static Document MakeDocument()
        {
            var doc = new Document
            {
                Title = "Tema 3: células",
                Tags = "biología, célula",
                Subject = WebSubject.GetByValue(6),
                Course = WebCourse.GetByValue(4),
                Language = WebLanguage.GetByValue("es"),
                Zoom = 0.7f,
                Spacing = 1.2f,
                ContourBox = false,
                FixedSize = true,
                BackColor = Color.FromArgb(255, 250, 240, 200),
                Style = Style.GetByName("Google"),
                Text1 = "<p>La <b>célula</b> es la unidad básica.</p>",
                Text2 = "<p>Reverso</p>"
            };
            // Unit and size are set outside the initializer, unit first and then size; the cht
            // test repeats the same order before saving and expects exactly 55.5 x 85 in mm back.
            doc.SizeUnit = SizeUnit.GetByCssName("mm");
            doc.Size = new SizeF(55.5f, 85f);
            // Free-form metadata stored with the sheet; the cht test expects this value back under
            // the same key.
            doc.SetMetaData("OriginalText", "texto original");
            return doc;
        }

        [Fact]
        public void ChtSaveAndLoadKeepsEveryProperty()
        {
            string path = Path.Combine(_folder, "sheet.cht");
            Document saved = MakeDocument();
            saved.Template = Template.GetByName("Folio");
            saved.ContourBox = false;
            saved.SizeUnit = SizeUnit.GetByCssName("mm");
            saved.Size = new SizeF(55.5f, 85f);
            // Appends an image referenced by a file URI; after the cht round trip it must come
            // back embedded as a base64 PNG data URI.
            saved.Text1 += "<p><img src=\"" + new Uri(MakeImage()).AbsoluteUri + "\" /></p>";
            string savedPath = null;
            // The Saved event reports the written path in e.Data; capturing it shows the event
            // fired with the target path.
            saved.Saved += (s, e) => savedPath = e.Data;

            saved.Save(path, DocumentFormat.Cht);
            Document loaded = Document.Load(path);

            // After a cht save, both the saved and the loaded document are marked saved and carry
            // the path, unlike the html export where Path stays null.
            Assert.Equal(path, savedPath);
            Assert.True(saved.IsSaved);
            Assert.Equal(path, loaded.Path);
            Assert.True(loaded.IsSaved);
            Assert.Equal(saved.Title, loaded.Title);
            Assert.Equal(saved.Tags, loaded.Tags);
            // Assert.Same: loading must give back the same shared lookup instances, not equal
            // copies.
            Assert.Same(saved.Subject, loaded.Subject);
            Assert.Same(saved.Course, loaded.Course);
            Assert.Same(saved.Language, loaded.Language);
            Assert.Equal(0.7f, loaded.Zoom);
            Assert.Equal(1.2f, loaded.Spacing);
            Assert.False(loaded.ContourBox);
            Assert.True(loaded.FixedSize);
            // Compared as ARGB numbers because Color equality also compares the colour's name and
            // known-colour state, not just its channels.
            Assert.Equal(saved.BackColor.ToArgb(), loaded.BackColor.ToArgb());
            Assert.Same(saved.Style, loaded.Style);
            Assert.Equal("Folio", loaded.Template.Name);
            Assert.Equal("mm", loaded.SizeUnit.CssName);
            Assert.Equal(new SizeF(55.5f, 85f), loaded.Size);
            // Only the prefix is fixed: the base64 payload of the PNG follows it.
            Assert.StartsWith("<p>La <b>célula</b> es la unidad básica.</p><p><img src=\"data:image/png;base64,", loaded.Text1);
            Assert.Equal(saved.Text2, loaded.Text2);
            Assert.Equal("texto original", loaded.GetMetaData("OriginalText"));
        }

        [Fact]
        public void ChtWithoutSizeOrSpacingTakesTheDefaults()
        {
            // Writes a cht by hand with the keys Titulo, Interlineado and Unidad, stores no size,
            // subject or style, and leaves spacing null, to see what Load fills in.
            var config = new XmlConfig();
            config.SetProperty("Titulo", "Sin tamaño");
            config.SetProperty("Interlineado", (float?)null);
            config.SetProperty("Unidad", "px");
            string path = Path.Combine(_folder, "nosize.cht");
            config.Save(path);

            Document doc = Document.Load(path);

            // Even though Unidad was px, with no size stored the sheet falls back to cm,
            // DocumentSize.Available[0], spacing 0.8 and the Xuletas style.
            Assert.Equal("cm", doc.SizeUnit.CssName);
            Assert.Equal(DocumentSize.Available[0].Size, doc.Size);
            Assert.Equal(0.8f, doc.Spacing);
            Assert.Null(doc.Subject);
            Assert.Same(Style.GetByName("Xuletas"), doc.Style);
        }

        [Fact]
        public void ChtErrorsAndOldRtfContent()
        {
            // Content lacking the expected properties is rejected with IOException instead of
            // giving an empty document.
            Assert.Throws<IOException>(() => FormatCht.LoadContent("<config />"));

            var config = new XmlConfig();
            config.SetProperty("Titulo", "Antiguo");
            // Texto1 holds RTF and no TipoContenido is set, so the loader treats the content as
            // old RTF and converts it: {\b mundo} becomes <b>mundo</b> inside one paragraph.
            config.SetProperty("Texto1", @"{\rtf1\ansi Hola {\b mundo}\par}");
            config.SetProperty("Texto2", "<p onclick=\"x()\">a</p><script>alert(1)</script>");
            // Reads the saved file as UTF-8 text and hands it to LoadContent, which exercises the
            // string entry point rather than Load.
            Document rtf = FormatCht.LoadContent(File.ReadAllText(Save(config), Encoding.UTF8));
            Assert.Equal("<p>Hola <b>mundo</b></p>", rtf.Text1);

            // Once TipoContenido says Html, Texto2 is read as HTML and cleaned: the onclick
            // attribute and the script element both go, leaving <p>a</p>.
            config.SetProperty("TipoContenido", "Html");
            Document html = FormatCht.LoadContent(File.ReadAllText(Save(config), Encoding.UTF8));
            Assert.Equal("<p>a</p>", html.Text2);
        }

        private string Save(XmlConfig config)
        {
            // Each call gets a unique file name, so saving the same config twice in one test does
            // not overwrite the earlier file.
            string path = Path.Combine(_folder, Guid.NewGuid().ToString("N") + ".cht");
            config.Save(path);
            return path;
        }

        [Fact]
        public void WelcomeDocumentLoads()
        {
            // The built-in welcome sheet is stored as cht content in a string resource and parsed
            // straight from it.
            Document doc = FormatCht.LoadContent(Resources.WelcomeDocument);

            Assert.False(string.IsNullOrEmpty(doc.Title));
            Assert.Contains("<h1>", doc.Text1);
        }

        [Fact]
        public void HtmlExportAndImport()
        {
            string path = Path.Combine(_folder, "sheet.html");
            Document saved = MakeDocument();

            // Html works as an export: it writes the page but does not bind the document to it, so
            // saved.Path stays null and the style's CSS is written into the page.
            saved.Save(path, DocumentFormat.Html);
            string html = File.ReadAllText(path);
            Document loaded = Document.Load(path);

            Assert.Null(saved.Path);
            Assert.Contains(Style.GetByName("Google").CSS, html);
            Assert.Equal(saved.Title, loaded.Title);
            Assert.Equal(saved.Tags, loaded.Tags);
            Assert.Same(saved.Subject, loaded.Subject);
            Assert.Same(saved.Course, loaded.Course);
            Assert.Same(saved.Language, loaded.Language);
            // On import, both sides end up merged into Text1, which is why the back text "Reverso"
            // is found there.
            Assert.Contains("La <b>célula</b> es la unidad básica.", loaded.Text1);
            Assert.Contains("Reverso", loaded.Text1);

            // A page received from someone else comes in without its script.
            File.WriteAllText(path, "<html><body><p onclick=\"robar()\">Hola</p><script>robar()</script></body></html>");
            // Not only the script element goes: the onclick attribute is stripped from the
            // paragraph too.
            Assert.Equal("<p>Hola</p>", Document.Load(path).Text1);
        }

        private string MakeImage()
        {
            // A 2x2 PNG is enough to give the formats a real image file to embed. The name is
            // fixed, so a second call in the same test overwrites it.
            string image = Path.Combine(_folder, "dot.png");
            using (var bitmap = new Bitmap(2, 2))
            {
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            }
            return image;
        }

        [Fact]
        public void StyledHtmlExportEmbedsTheSheetAndItsImages()
        {
            Document doc = MakeDocument();
            doc.Text1 = "<p><img src=\"" + new Uri(MakeImage()).AbsoluteUri + "\" /></p>";
            string path = Path.Combine(_folder, "styled.html");

            // StyledHtml lays out the sheet: the sides carry class side, the width is written in
            // the sheet's unit (55.5mm from MakeDocument), and file images become data URIs.
            doc.Save(path, DocumentFormat.StyledHtml);
            string html = File.ReadAllText(path);

            Assert.Contains("class=\"side\"", html);
            Assert.Contains("width:55.5mm", html);
            Assert.Contains("src=\"data:image/png;base64,", html);
        }

        [Fact]
        public void HtmlImportMakesRelativeImagesAbsolute()
        {
            string path = Path.Combine(_folder, "page.html");
            // The meta content x is not a valid subject value, so Subject stays null; the title's
            // &amp; entity is decoded to &.
            File.WriteAllText(path, "<html><head><title>A &amp; B</title><meta name=\"Chuletas.Materia\" content=\"x\"></head>"
                                    + "<body><img src=\"img/a.png\"></body></html>");

            Document doc = Document.Load(path);

            Assert.Equal("A & B", doc.Title);
            Assert.Null(doc.Subject);
            // The relative img/a.png is resolved against the html file's folder into an absolute
            // file URI, so the image still resolves once the content is held elsewhere.
            Assert.Contains(new Uri(Path.Combine(_folder, "img/a.png")).ToString(), doc.Text1);
        }

        [Fact]
        public void RtfImportKeepsTextAndFormat()
        {
            string path = Path.Combine(_folder, "notes.rtf");
            File.WriteAllText(path, @"{\rtf1\ansi\ansicpg1252{\fonttbl{\f0 Arial;}}\f0 Primera l\'ednea con {\b negrita}\par Segunda\u241?a\par}", Encoding.ASCII);

            Document doc = Document.Load(path);

            // Tags are stripped before checking, so the test looks at the text alone, whatever
            // markup the import wraps it in.
            Assert.Contains("Primera línea con", System.Html.HtmlUtilities.RemoveTags(doc.Text1));
            Assert.Contains("Segundaña", System.Html.HtmlUtilities.RemoveTags(doc.Text1));
        }

        [Fact]
        public void RtfSaveIsReadBack()
        {
            string path = Path.Combine(_folder, "out.rtf");
            var doc = new Document { Text1 = "<p>Uno <i>dos</i> {tres} ñ</p><p>Cuatro</p>" };

            // Reading the file back through Rtf2Html must give identical HTML, so the literal
            // braces in {tres}, which RTF uses for groups, and the ñ have to survive the trip.
            FormatRtf.Save(doc, path);

            Assert.Equal("<p>Uno <i>dos</i> {tres} ñ</p><p>Cuatro</p>",
                         System.Html.HtmlUtilities.Rtf2Html(File.ReadAllText(path), null));
        }
    }
}
