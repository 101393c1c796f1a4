using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace System.Windows.Forms
{
    /// <summary>Flow of an image beside the text.</summary>
    public enum ImagePosition
    {
        Inline,
        FloatLeft,
        FloatRight
    }

    /// <summary>CSS border styles; the names appear in the designers' lists.</summary>
    public enum BorderType
    {
        None,
        Solid,
        Dotted,
        Dashed,
        Double,
        Groove,
        Ridge,
        Inset,
        Outset
    }

    /// <summary>
    /// An element of an <see cref="HtmlEditor" /> document that a contextual designer edits.
    /// </summary>
    public abstract class HtmlObject
    {
        protected HtmlElement _element;
        protected HtmlEditor _editor;

        protected HtmlObject(HtmlElement element, HtmlEditor editor)
        {
            _element = element;
            _editor = editor;
        }

        /// <summary>Raised once the element has been taken out of the document.</summary>
        public event EventHandler Deleted;

        /// <summary>The element now in the document (some objects swap it).</summary>
        internal HtmlElement Element
        {
            get { return _element; }
        }

        /// <summary>
        /// Explicit width and height (style or attributes), otherwise the rendered size. Setting
        /// Size.Empty, or 0 for one side, leaves that side automatic.
        /// </summary>
        public Size Size
        {
            get
            {
                Size rendered = _element.OffsetRectangle.Size;
                return new Size(GetLength("width", rendered.Width), GetLength("height", rendered.Height));
            }
            set
            {
                SetLength("width", value.Width);
                SetLength("height", value.Height);
            }
        }

        public void Delete()
        {
            _editor.WebBrowser.RemoveElement(_element);
            OnDeleteElement();
        }

        /// <summary>Takes the element away and keeps its content in its place.</summary>
        public void DeleteKeepingContent()
        {
            _element.OuterHtml = _element.InnerHtml;
            OnDeleteElement();
        }

        protected void OnDeleteElement()
        {
            _editor.NotifyContentChanged();
            if (Deleted != null)
                Deleted(this, EventArgs.Empty);
        }

        private int GetLength(string name, int fallback)
        {
            string value = GetStyle(name);
            if (string.IsNullOrEmpty(value))
                value = _element.GetAttribute(name);
            int result;
            return int.TryParse((value ?? "").Replace("px", "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : fallback;
        }

        private void SetLength(string name, int value)
        {
            SetStyle(name, value > 0 ? value + "px" : null);
            if (value > 0)
                _element.SetAttribute(name, value.ToString(CultureInfo.InvariantCulture));
            else if (!string.IsNullOrEmpty(_element.GetAttribute(name)))
                _element.SetAttribute(name, "");
        }

        /// <summary>Value of one property of the element's inline style, or null.</summary>
        internal string GetStyle(string name)
        {
            string value;
            return ParseStyle(_element.Style).TryGetValue(name, out value) ? value : null;
        }

        /// <summary>Sets (or removes, with null) one property of the element's inline style.</summary>
        internal void SetStyle(string name, string value)
        {
            Dictionary<string, string> style = ParseStyle(_element.Style);
            if (value == null)
                style.Remove(name);
            else
                style[name] = value;
            var css = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in style)
                css.Append(pair.Key).Append(": ").Append(pair.Value).Append("; ");
            _element.Style = css.ToString().TrimEnd();
            _editor.NotifyContentChanged();
        }

        private static Dictionary<string, string> ParseStyle(string css)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string declaration in (css ?? "").Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon > 0)
                    result[declaration.Substring(0, colon).Trim().ToLowerInvariant()] = declaration.Substring(colon + 1).Trim();
            }
            return result;
        }
    }

    /// <summary>A link (a element).</summary>
    public class HtmlHyperlink : HtmlObject
    {
        internal HtmlHyperlink(HtmlElement element, HtmlEditor editor)
            : base(element, editor)
        {
        }

        public string Url
        {
            get { return _element.GetAttribute("href"); }
            set { _element.SetAttribute("href", value); _editor.NotifyContentChanged(); }
        }

        public string Text
        {
            get { return _element.InnerText; }
            set { _element.InnerText = value; _editor.NotifyContentChanged(); }
        }
    }

    /// <summary>An abbreviation (abbr element) whose title holds the full words.</summary>
    public class HtmlAbbreviation : HtmlObject
    {
        internal HtmlAbbreviation(HtmlElement element, HtmlEditor editor)
            : base(element, editor)
        {
        }

        public string Text
        {
            get { return _element.InnerText; }
            set { _element.InnerText = value; _editor.NotifyContentChanged(); }
        }

        public string Title
        {
            get { return _element.GetAttribute("title"); }
            set { _element.SetAttribute("title", value); _editor.NotifyContentChanged(); }
        }
    }

    /// <summary>
    /// The CSS border (width, style, colour) of an object's current element.
    /// </summary>
    public class BorderManager
    {
        private readonly HtmlObject _owner;

        public BorderManager(HtmlObject owner)
        {
            _owner = owner;
        }

        public Color Color
        {
            get
            {
                string value = _owner.GetStyle("border-color");
                try
                {
                    return string.IsNullOrEmpty(value) ? Color.Black : ColorTranslator.FromHtml(value);
                }
                catch (Exception)
                {
                    return Color.Black;
                }
            }
            set { Set("border-color", ColorTranslator.ToHtml(value)); }
        }

        /// <summary>Width in pixels.</summary>
        public int Size
        {
            get
            {
                int size;
                return int.TryParse((_owner.GetStyle("border-width") ?? "").Replace("px", "").Trim(), out size) ? size : 0;
            }
            set { Set("border-width", value + "px"); }
        }

        public BorderType Type
        {
            get
            {
                BorderType type;
                return Enum.TryParse(_owner.GetStyle("border-style") ?? "", true, out type) ? type : BorderType.None;
            }
            set { Set("border-style", value.ToString().ToLowerInvariant()); }
        }

        private void Set(string name, string value)
        {
            _owner.SetStyle(name, value);
        }
    }
}
