/*
 * Keeps named properties as property elements under a config root in an XmlDocument, with a
 * dictionary from name to element so lookups skip the XML. SetProperty writes each value as text
 * in invariant culture. The typed getters parse that text back and return the caller's default
 * when the property is absent, stored as null or unparsable. LoadXml replaces the document and
 * rebuilds the index, and Save writes the current document to a file, so the dictionary and the
 * document must refer to the same elements.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Chuletas
{
    /// <summary>
    /// A set of named values kept as XML, the container of the .cht format:
    /// &lt;config&gt;&lt;property name="Titulo"&gt;text&lt;/property&gt;...&lt;/config&gt;.
    /// Numbers are culture-invariant, a SizeF is "width;height", a Color its ARGB integer, a string
    /// array one &lt;item&gt; each, and a null value is an empty element with null="true".
    /// </summary>
    internal class XmlConfig
    {
        /// <summary>
        /// Index from property name to its element in _xml; SetProperty and LoadXml keep it in step
        /// with the document.
        /// </summary>
        private readonly Dictionary<string, XmlElement> _properties = new Dictionary<string, XmlElement>();
        private XmlDocument _xml;

        public XmlConfig()
        {
            _xml = new XmlDocument();
            _xml.AppendChild(_xml.CreateXmlDeclaration("1.0", "utf-8", null));
            _xml.AppendChild(_xml.CreateElement("config"));
        }

        public int PropertyCount
        {
            // Counts indexed names, so properties stored as null are included.
            get { return _properties.Count; }
        }

        public void SetProperty(string name, object value)
        {
            XmlElement element;
            if (_properties.TryGetValue(name, out element))
            {
                // Reusing the element keeps its place in the document; RemoveAll drops both
                // children and attributes, including an earlier null flag, which is why the name
                // is set again below.
                element.RemoveAll();
            }
            else
            {
                element = _xml.CreateElement("property");
                _xml.DocumentElement.AppendChild(element);
                _properties.Add(name, element);
            }
            element.SetAttribute("name", name);

            if (value == null)
            {
                element.SetAttribute("null", "true");
            }
            else if (value is string[])
            {
                // An empty array leaves an element with no items, which GetStringArray reads back
                // as an empty array rather than null.
                foreach (string item in (string[])value)
                {
                    element.AppendChild(_xml.CreateElement("item")).InnerText = item;
                }
            }
            else if (value is SizeF)
            {
                SizeF size = (SizeF)value;
                // For example, a SizeF of 12.5 by 3 is stored as "12.5;3", whatever the current
                // culture's decimal separator.
                element.InnerText = Invariant(size.Width) + ";" + Invariant(size.Height);
            }
            else if (value is Color)
            {
                // ToArgb packs alpha into the top byte, so opaque colours are negative; opaque
                // white is stored as -1, and GetColor turns it back with Color.FromArgb.
                element.InnerText = Invariant(((Color)value).ToArgb());
            }
            else if (value is bool)
            {
                element.InnerText = (bool)value ? "true" : "false";
            }
            else
            {
                // Other formattable values such as int, float or an enum use invariant formatting;
                // anything else falls back to ToString.
                element.InnerText = value is IFormattable ? Invariant((IFormattable)value) : value.ToString();
            }
        }

        public void Save(string path)
        {
            // UTF8Encoding(false) writes no byte-order mark, and the using block closes the file
            // even if Save throws.
            using (var writer = new XmlTextWriter(path, new UTF8Encoding(false)) { Formatting = Formatting.Indented })
            {
                _xml.Save(writer);
            }
        }

        public void LoadXml(string xml)
        {
            _xml = new XmlDocument();
            _xml.LoadXml(xml);
            _properties.Clear();
            // Only direct children of the root named property that carry a name attribute are
            // indexed; when two share a name, the later one wins the index and the earlier stays
            // in the document.
            foreach (XmlNode node in _xml.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == "property" && element.HasAttribute("name"))
                {
                    _properties[element.GetAttribute("name")] = element;
                }
            }
        }

        public string GetString(string name)
        {
            XmlElement element = Find(name);
            return element == null ? null : element.InnerText;
        }

        public string GetString(string name, string defaultValue)
        {
            return GetString(name) ?? defaultValue;
        }

        public int GetInt(string name, int defaultValue)
        {
            int value;
            string text = GetString(name);
            // Text that int.TryParse rejects, such as "1.5", yields the default, as does an absent
            // or null-stored property.
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public float GetFloat(string name, float defaultValue)
        {
            float value;
            string text = GetString(name);
            return text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public bool GetBool(string name, bool defaultValue)
        {
            bool value;
            string text = GetString(name);
            return text != null && bool.TryParse(text, out value) ? value : defaultValue;
        }

        public Color GetColor(string name, Color defaultValue)
        {
            int value;
            string text = GetString(name);
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? Color.FromArgb(value) : defaultValue;
        }

        public SizeF GetSize(string name, SizeF defaultValue)
        {
            string text = GetString(name);
            if (text == null)
                return defaultValue;
            // Exactly two parts must both parse, so "3;4;5" or "3" returns the default.
            string[] parts = text.Split(';');
            float width, height;
            if (parts.Length == 2
                && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out width)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out height))
            {
                return new SizeF(width, height);
            }
            return defaultValue;
        }

        public string[] GetStringArray(string name)
        {
            XmlElement element = Find(name);
            if (element == null)
                return null;
            var items = new List<string>();
            // Returns an empty array when the element has no item children, and null only when the
            // property is absent or stored as null.
            foreach (XmlNode item in element.SelectNodes("item"))
            {
                items.Add(item.InnerText);
            }
            return items.ToArray();
        }

        /// <summary>The element of a property, or null when it is absent or stored as null.</summary>
        private XmlElement Find(string name)
        {
            XmlElement element;
            if (_properties.TryGetValue(name, out element) && element.GetAttribute("null") != "true")
                return element;
            return null;
        }

        private static string Invariant(IFormattable value)
        {
            return value.ToString(null, CultureInfo.InvariantCulture);
        }
    }
}
