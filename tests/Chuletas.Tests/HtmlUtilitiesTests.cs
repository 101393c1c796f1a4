/*
 * Checks the HTML helpers: comparing markup by content, detecting real text, stripping tags,
 * removing script, and converting RTF to HTML. Two tests go through Document to check IsSaved and
 * the combined Text under the same rules.
 */
using System.Html;
using Xunit;

namespace Chuletas.Tests
{
    public class HtmlUtilitiesTests
    {
        [Fact]
        public void SameTextIgnoresReserialisationOnly()
        {
            // Tag case, attribute order, attribute quoting and doubled spaces don't count as
            // differences, and null equals empty. A changed character or a different tag does
            // count.
            Assert.True(HtmlUtilities.SameText("<P class=a id=b>Hola  mundo</P>", "<p id=\"b\" class=\"a\">Hola mundo</p>"));
            Assert.True(HtmlUtilities.SameText(null, ""));
            Assert.False(HtmlUtilities.SameText("<p>Hola</p>", "<p>Hola!</p>"));
            Assert.False(HtmlUtilities.SameText("<p>Hola</p>", "<b>Hola</b>"));
        }

        [Fact]
        public void EditingASavedDocumentMarksItUnsavedOnlyOnARealChange()
        {
            var doc = new Document { Text1 = "<p>Hola</p>" };
            doc.IsSaved = true;

            // Only the tag case differs, so the document stays saved; the change of words below
            // clears IsSaved.
            doc.Text1 = "<P>Hola</P>";
            Assert.True(doc.IsSaved);

            doc.Text1 = "<p>Adiós</p>";
            Assert.False(doc.IsSaved);
        }

        [Fact]
        public void HasTextAndTheDocumentText()
        {
            // A non-breaking space and a line break are not text, but an image is.
            Assert.False("<p>&nbsp;</p><br>".HasText());
            Assert.False(HtmlUtilities.HasText(null));
            Assert.True("<p><img src=\"a.png\"></p>".HasText());

            var doc = new Document { Text1 = "<p> </p>", Text2 = "<p>Detrás</p>" };
            // Text joins the two sides with two <br /> only when both have text; a blank front
            // side leaves just the back.
            Assert.Equal("<p>Detrás</p>", doc.Text);
            doc.Text1 = "<p>Delante</p>";
            Assert.Equal("<p>Delante</p><br /><br /><p>Detrás</p>", doc.Text);
        }

        [Fact]
        public void RemoveTagsDecodesEntitiesAndFormatKeepsBlocksApart()
        {
            Assert.Equal("Tom & Jerry: acción", HtmlUtilities.RemoveTags("<p>Tom &amp; <b>Jerry</b>: acci&oacute;n</p><script>x</script>"));
            // RemoveTagsFormat ends each block with a newline, so paragraphs stay on separate
            // lines.
            Assert.Equal("uno\ndos\n", HtmlUtilities.RemoveTagsFormat("<p>uno</p><p>dos</p>"));
        }

        [Fact]
        public void CleanXssRemovesCodeButKeepsImages()
        {
            // The space before javascript: does not keep the link: the href is dropped, while the
            // data: image source stays.
            string clean = HtmlUtilities.CleanXSS("<p onmouseover=\"x()\">a<script>alert(1)</script>"
                                                + "<a href=\" javascript:alert(1)\">b</a><img src=\"data:image/png;base64,AAAA\"></p>");

            Assert.Equal("<p>a<a>b</a><img src=\"data:image/png;base64,AAAA\"></p>", clean);
        }

        [Fact]
        public void Rtf2HtmlSkipsTablesAndDecodesCharacters()
        {
            string rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}{\colortbl;\red0\green0\blue0;}{\*\generator W;}"
                         + @"a \'e1{\i b\i0 c}\line d\~e \{x\}\uc1\u8364?\par}";

            Assert.Equal("<p>a á<i>b</i>c<br />d\u00A0e {x}€</p>", HtmlUtilities.Rtf2Html(rtf, null));
            // Input without an RTF header is treated as plain text: < is escaped and the newline
            // turns into <br />.
            Assert.Equal("a &lt; b<br />c", HtmlUtilities.Rtf2Html("a < b\nc", null));
        }
    }
}
