/*
 * Builds the HTML body and the CSS for a sheet from a Document, both shaped by the generation
 * mode, the document's settings and FrontSide. GenerateBodyHtml fills a side block template once
 * or twice, choosing by which texts have content, DoubleSide and the mode, then swaps the image
 * placeholder for an img tag or nothing. GenerateStyle sizes the sides from the document's size
 * and unit, and places the text container inside the template's text area in percent when a
 * template is set. Both methods read _doc directly, so it must be assigned through the constructor
 * or Document first.
 */
using System; 
using System.Collections.Generic;

using System.Html;


namespace Chuletas
{
    class DocumentGenerator
    {
        private Document _doc;
        private GenerationMode _mode;

        /// <summary>
        /// FrontSide starts true, so Print mode on a double-sided document emits side 1 until the
        /// caller sets it to false.
        /// </summary>
        public DocumentGenerator(GenerationMode mode)
        {
            FrontSide = true;
            _mode = mode;
        }

        public DocumentGenerator(Document document, GenerationMode mode)
            : this(mode)
        {
            _doc = document;
        }

        public Document Document
        {
            get { return _doc; }
            set { _doc = value; }
        }

        public GenerationMode GenerationMode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Only read in Print mode for a double-sided document with text on both sides, where it
        /// picks whether side 1 with Text1 or side 2 with Text2 is emitted.
        /// </summary>
        public bool FrontSide { get; set; }

        /// <summary>
        /// Each block puts the side number into its ids (side1/text1, side2/text2), which
        /// GenerateStyle targets as #side1 and #side2. %template_img% is left in every block and
        /// replaced once at the end, so all sides get the same image.
        /// </summary>
        public string GenerateBodyHtml()
        {
            string html;

            // Preview shows only side 1 with Text1, whatever Text2, DoubleSide or FrontSide hold.
            if (_mode == GenerationMode.Preview)
            {
                html = @"
<div class=""side"" id=""side%side%"">
    <div class=""back"">%template_img%</div>
    <div class=""text_container"">
        <div class=""text"" id=""text%side%"">%text%</div>
    </div>
</div>".Replace("%side%", "1")
        .Replace("%text%", _doc.Text1);
            }
            else
            {
                // These two flags decide between one block and two.
                bool hasText1 = HtmlUtilities.HasText(_doc.Text1);
                bool hasText2 = HtmlUtilities.HasText(_doc.Text2);

                if (hasText1 && hasText2)
                {
                    if (_doc.DoubleSide)
                    {
                        // Print mode emits one side per call, so the caller prints the front,
                        // flips FrontSide and calls again for the back.
                        if (_mode == GenerationMode.Print)
                        {
                            if (FrontSide)
                                html = @"
<div class=""side"" id=""side%side%"">
    <div class=""back"">%template_img%</div>
    <div class=""text_container"">
        <div class=""text"" id=""text%side%"">%text%</div>
    </div>
</div>".Replace("%side%", "1")
                         .Replace("%text%", _doc.Text1);
                            else
                                html = @"
<div class=""side"" id=""side%side%"">
    <div class=""back"">%template_img%</div>
    <div class=""text_container"">
        <div class=""text"" id=""text%side%"">%text%</div>
    </div>
</div>".Replace("%side%", "2")
                        .Replace("%text%", _doc.Text2);
                        }
                        else
                        {
                            // In other modes a double-sided document gets both sides in one
                            // string, with a page-break div between them so side 2 starts on a new
                            // page.
                            html = (@"
<div class=""side"" id=""side%side%"">
    <div class=""back"">%template_img%</div>
    <div class=""text_container"">
        <div class=""text"" id=""text%side%"">%text%</div>
    </div>
</div>".Replace("%side%", "1")
                       .Replace("%text%", _doc.Text1) +
                       @"<div style=""page-break-before: always;""> </div><p></p>" +
                       @"
<div class=""side"" id=""side%side%"">
    <div class=""back"">%template_img%</div>
    <div class=""text_container"">
        <div class=""text"" id=""text%side%"">%text%</div>
    </div>
</div>".Replace("%side%", "2")
                           .Replace("%text%", _doc.Text2));
                        }
                    }
                    else
                    {
                        // Single-sided with both texts: the two blocks follow each other with no
                        // break, and the CSS floats both left so they sit side by side when width
                        // allows.
                        html = (@"
<div class=""side"" id=""side%side%"">
    <div class=""back"">%template_img%</div>
    <div class=""text_container"">
        <div class=""text"" id=""text%side%"">%text%</div>
    </div>
</div>".Replace("%side%", "1")
                       .Replace("%text%", _doc.Text1) +
                       @"
<div class=""side"" id=""side%side%"">
    <div class=""back"">%template_img%</div>
    <div class=""text_container"">
        <div class=""text"" id=""text%side%"">%text%</div>
    </div>
</div>".Replace("%side%", "2")
                       .Replace("%text%", _doc.Text2));
                    }
                }
                else
                {
                    // With text on only one side, or on neither, a single block numbered 1 is
                    // made: Text1 if it has text, else Text2. A document with only Text2 thus
                    // shows it as side 1, and with neither, Text2 is inserted.
                    html = (@"
<div class=""side"" id=""side%side%"">
    <div class=""back"">%template_img%</div>
    <div class=""text_container"">
        <div class=""text"" id=""text%side%"">%text%</div>
    </div>
</div>".Replace("%side%", "1")
                       .Replace("%text%", (hasText1 ? _doc.Text1 : _doc.Text2)));
                }
            }

            string img = _doc.Template != null ? string.Format(@"<img src=""file://{0}"" />", _doc.Template.ImagePath) : string.Empty;

            return html.Replace("%template_img%", img);
        }

        /// <summary>
        /// Numbers go through the invariant culture so the decimal separator is always a dot; a
        /// width of 5.5 with a unit whose CssName is cm gives "width:5.5cm".
        /// </summary>
        public string GenerateStyle()
        {
            CssBuilder css = new CssBuilder();
            css.AddProperties("*", "padding:0", "margin:0");

            css.AddProperties("ul,ol", "margin-left:10px !important");

            // The common sheet plus the document's chosen style; a null style gives the common
            // sheet alone.
            css.AddCssCode(Style.GetCSS(_doc.Style));

            css.AddProperties(".side", string.Format("width:{0}{1}", _doc.Size.Width.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), _doc.SizeUnit.CssName),
                                       string.Format("height:{0}{1}", _doc.Size.Height.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), _doc.SizeUnit.CssName),
                                       "position:relative");

            // Double-sided sheets put side 1 at the left edge and side 2 at the right, while
            // single-sided ones stack both to the left.
            if (_doc.DoubleSide)
            {
                css.AddProperty("#side1", "float:left");
                css.AddProperty("#side2", "float:right");
            }
            else
            {
                css.AddProperty("#side1, #side2", "float:left");
            }

            // First rule for .text_container; the second rule near the end adds the layout
            // properties gathered in textContainer for the same selector.
            css.AddProperties(".text_container", "word-wrap: break-word", "position:absolute");

            List<string> textContainer = new List<string>(10);

            // With a template, the image is stretched to the full sheet size and the text
            // container is placed by TextArea in percent of the side; a TextArea of 10, 5, 90, 80
            // gives top:10%, left:5%, width:90%, height:80%.
            if (_doc.Template != null)
            {
                css.AddProperties(".back img", "position:absolute", "top:0px", "left:0px",
                               string.Format("width:{0}{1}", _doc.Size.Width.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), _doc.SizeUnit.CssName),
                               string.Format("height:{0}{1}", _doc.Size.Height.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), _doc.SizeUnit.CssName));

                textContainer.AddRange(new string[] {
                                       string.Format("top:{0}%", _doc.Template.TextArea.Top.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat)),
                                       string.Format("left:{0}%", _doc.Template.TextArea.Left.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat)),
                                       string.Format("width:{0}%", _doc.Template.TextArea.Width.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat)),
                                       string.Format("height:{0}%", _doc.Template.TextArea.Height.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat)) });
            }
            else
            {
                // Without a template the back block is empty and gets a zero line height, and the
                // text container covers the whole side.
                css.AddProperty(".back", "line-height:0px");
                textContainer.AddRange(new string[] {
                                       "top:0px", "left:0px",
                                       string.Format("width:{0}{1}", _doc.Size.Width.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), _doc.SizeUnit.CssName),
                                       string.Format("height:{0}{1}", _doc.Size.Height.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), _doc.SizeUnit.CssName) });
            }

            // A fixed-size sheet clips text that overflows the container instead of letting it
            // grow.
            if (_doc.FixedSize)
                textContainer.Add("overflow:hidden");

            // A background is written only when the colour is not fully transparent and not pure
            // white; ARGB 255,255,255,255 and 0,0,0,0 both add nothing, while 255,255,0,0 adds
            // "background-color:Red" or its hex form.
            if (_doc.BackColor.A > 0 && (_doc.BackColor.R != 255 || _doc.BackColor.G != 255 || _doc.BackColor.B != 255))
                textContainer.Add("background-color:" + System.Drawing.ColorTranslator.ToHtml(_doc.BackColor));

            // A border rule is always written, either a thin black box or none.
            textContainer.Add(_doc.ContourBox ? "border:1px solid black" : "border:0");
            // Spacing is optional; when set it is a unitless line height that overrides the
            // style's own.
            if (_doc.Spacing != null)
                textContainer.Add(string.Format("line-height: {0} !important", _doc.Spacing.Value.ToString(System.Globalization.NumberFormatInfo.InvariantInfo)));

            css.AddProperties(".text_container", textContainer);

            // Zoom scales the text inside the container, not the side itself.
            css.AddProperty(".text", "zoom:" + _doc.Zoom.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));

            return css.GenerateCSS();
        }
    }
}
