// Stand-in for the MathML renderer the equation editor needs: it draws the formula as one line of text read from the MathML.
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace MathMLControl
{
    /// <summary>
    /// Shows a MathML formula as a line of text: fractions as a/b, powers as a^b, indices as a_b,
    /// roots as √(a), tables as (a, b; c, d).
    /// </summary>
    public class MathMLFormula : Control
    {
        private string _mathML;

        public MathMLFormula()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Font = new Font(FontFamily.GenericSerif, 16f);
        }

        /// <summary>
        /// The formula's MathML. Text that is not MathML shows as it is.
        /// </summary>
        public string MathML
        {
            get { return _mathML; }
            set
            {
                _mathML = value;
                FormulaText = ToText(value);
                Invalidate();
            }
        }

        /// <summary>
        /// The line of text drawn for the formula; empty without a formula.
        /// </summary>
        public string FormulaText { get; private set; } = "";

        /// <summary>
        /// The formula drawn on a white bitmap of its own size.
        /// </summary>
        public Bitmap ToBitmap()
        {
            Size size = TextRenderer.MeasureText(FormulaText.Length == 0 ? " " : FormulaText, Font);
            Bitmap bitmap = new Bitmap(size.Width + 8, size.Height + 8);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                TextRenderer.DrawText(g, FormulaText, Font, new Point(4, 4), Color.Black, Color.White);
            }
            return bitmap;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, FormulaText, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        public static string ToText(string mathML)
        {
            if (string.IsNullOrWhiteSpace(mathML))
                return "";
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.LoadXml(mathML);
            }
            catch (XmlException)
            {
                return mathML.Trim();
            }
            return Read(xml.DocumentElement).Trim();
        }

        private static string Read(XmlNode node)
        {
            XmlElement[] c = node.ChildNodes.OfType<XmlElement>().ToArray();
            switch (node.LocalName)
            {
                case "mi":
                    string name = node.InnerText.Trim();
                    return name.Length > 1 ? name + " " : name;
                case "mn":
                case "mtext":
                case "ms":
                    return node.InnerText.Trim();
                case "mo":
                    string op = node.InnerText.Trim();
                    return "=+<>≤≥≠≈→⇒".Contains(op) && op.Length == 1 ? " " + op + " " : op;
                case "mspace":
                    return " ";
                case "msup":
                    return Arg(c, 0) + "^" + Group(c, 1);
                case "msub":
                    return Arg(c, 0) + "_" + Group(c, 1);
                case "msubsup":
                case "munderover":
                    return Arg(c, 0) + "_" + Group(c, 1) + "^" + Group(c, 2);
                case "munder":
                    return Arg(c, 0) + "_" + Group(c, 1);
                case "mover":
                    return Arg(c, 0) + "^" + Group(c, 1);
                case "mfrac":
                    return Group(c, 0) + "/" + Group(c, 1);
                case "msqrt":
                    return "√(" + All(c) + ")";
                case "mroot":
                    return "√[" + Arg(c, 1) + "](" + Arg(c, 0) + ")";
                case "mfenced":
                    string open = node.Attributes["open"] != null ? node.Attributes["open"].Value : "(";
                    string close = node.Attributes["close"] != null ? node.Attributes["close"].Value : ")";
                    return open + string.Join(", ", c.Select(Read)) + close;
                case "mtable":
                    return string.Join("; ", c.Select(Read));
                case "mtr":
                    return string.Join(", ", c.Select(Read));
                default:
                    return All(c);
            }
        }

        private static string All(XmlElement[] nodes)
        {
            StringBuilder text = new StringBuilder();
            foreach (XmlElement node in nodes)
                text.Append(Read(node));
            return text.ToString().Replace("  ", " ");
        }

        private static string Arg(XmlElement[] nodes, int index)
        {
            return index < nodes.Length ? Read(nodes[index]).Trim() : "";
        }

        // An argument of more than one sign goes between brackets.
        private static string Group(XmlElement[] nodes, int index)
        {
            string text = Arg(nodes, index);
            return text.Length > 1 ? "(" + text + ")" : text;
        }
    }
}
