/*
 * Checks the CSS and body HTML that DocumentGenerator builds from a Document. The style test makes
 * a preview stylesheet for a fixed-size document and looks for the reset rule, the chosen style's
 * own CSS, size, overflow, background colour and line height. The double-side test reuses one
 * print generator and flips FrontSide between calls, so each text comes out on its own side, while
 * preview shows only the front.
 */
using System.Drawing;
using Xunit;

namespace Chuletas.Tests
{
    public class DocumentGeneratorTests
    {
        [Fact]
        public void StyleHoldsSizeLayoutAndTheDocumentStyle()
        {
            var doc = new Document { Style = Style.GetByName("Mystique"), Spacing = 1.5f, FixedSize = true };
            doc.BackColor = Color.Yellow;

            string css = new DocumentGenerator(doc, GenerationMode.Preview).GenerateStyle();

            Assert.Contains("*{", css.Replace(" ", ""));
            Assert.Contains("padding:0;", css);
            Assert.Contains(Style.GetByName("Mystique").CSS, css);
            // With FixedSize true, the sheet is expected to get a fixed width with hidden
            // overflow.
            Assert.Contains("width:5.5cm", css);
            Assert.Contains("overflow:hidden", css);
            // BackColor Yellow is written by its colour name, and Spacing 1.5 becomes a forced
            // line-height.
            Assert.Contains("background-color:Yellow", css);
            Assert.Contains("line-height: 1.5 !important", css);
        }

        [Fact]
        public void DoubleSidedSheetsSplitSides()
        {
            var doc = new Document { Text1 = "<p>Uno</p>", Text2 = "<p>Dos</p>", DoubleSide = true };

            var print = new DocumentGenerator(doc, GenerationMode.Print);
            string front = print.GenerateBodyHtml();
            // The same generator is reused, so only FrontSide decides which text the second call
            // renders.
            print.FrontSide = false;
            string back = print.GenerateBodyHtml();
            string preview = new DocumentGenerator(doc, GenerationMode.Preview).GenerateBodyHtml();

            Assert.Contains("Uno", front);
            Assert.DoesNotContain("Dos", front);
            Assert.Contains("Dos", back);
            // Preview of a double-sided document renders the front text alone.
            Assert.DoesNotContain("Dos", preview);
        }
    }
}
