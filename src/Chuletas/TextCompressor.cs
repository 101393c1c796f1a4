using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using HtmlAgilityPack;
using System.IO;

/*
    The following loads the compression dictionary. Each entry is structured as follows:

            <entry word="about" replace="abt"/>

 * In this case, when any level is used, the word 'about' will be replaced by 'abt'. In addition there are two parameters:

           <entry word="" search="" replace=""/>
 * The word parameter (if used) will use a regular expression to replace a whole word (ignoring upper/lower case). For example the following:

           <entry word="about" replace="abt"/>
 * Results in the same output as:
            <entry search="\b[Aa][Bb][Oo][Uu][Tt]\b" replace="abt"/>

 * However this second notation allows whole words to be replaced with more comprehensive expressions. For example the following will replace any form of 'about' 
 * which includes a star (e.g A* - abt, About* - abt, *about - abt, ABOUT* - abt):
            <entry search="\w*[Aa][Bb][Oo][Uu][Tt]\b\w*" replace="abt"/>
 */

namespace Chuletas
{
    using System.Xml.Linq;

    /// <summary>
    /// Loads a per-language dictionary of regex replacements and applies it to plain text or to
    /// every text node of an HTML document.
    /// </summary>
    internal class TextCompressor : IDisposable
    {
        public TextCompressor()
        {
            JoinWords = false;
            LowerText = true;
        }

        public CompressionLevel Level
        {
            get
            {
                return _level.Value;
            }
            set
            {
                if (_level != value)
                {
                    _level = value;
                    _replacements = null;
                }
            }
        }

        public String Language
        {
            get
            {
                return _language;
            }
            set
            {
                if (_language != value)
                {
                    _language = value;
                    _replacements = null;
                }
            }
        }

        public Boolean JoinWords
        {
            get;
            set;
        }

        public Boolean LowerText
        {
            get;
            set;
        }

        private static String DictionariesPath
        {
            get
            {
                return Path.Combine(Application.StartupPath, "SmsDictionaries");
            }
        }

        public void Dispose()
        {
            if (_replacements != null)
            {
                _replacements.Clear();
            }
        }

        private void LoadReplacements()
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(DictionariesPath, _language + ".xml"));
            _replacements = new Dictionary<String, String>();
            // Levels are cumulative: High loads low, medium and high entries, in that order.
            // Because a duplicate key is skipped, a lower level's entry wins over a higher level's
            // entry with the same pattern.
            if (_level == CompressionLevel.Low || _level == CompressionLevel.Normal || _level == CompressionLevel.High)
            {
                LoadLevel(doc, "low");
            }
            if (_level == CompressionLevel.Normal || _level == CompressionLevel.High)
            {
                LoadLevel(doc, "medium");
            }
            if (_level == CompressionLevel.High)
            {
                LoadLevel(doc, "high");
            }
        }

        private void LoadLevel(XmlDocument doc, String levelName)
        {
            XmlNodeList entries = doc.SelectNodes("//level[@name='" + levelName + "']/entry");
            if (entries != null)
            {
                foreach (XmlNode node in entries)
                {
                    // An entry that lacks both "word" and "search", lacks "replace", or repeats an
                    // existing key throws here and is silently skipped.
                    try
                    {
                        // A "word" value becomes a whole-word pattern, e.g. "about" gives
                        // "\babout\b". Otherwise the raw "search" pattern is used.
                        var key = node.Attributes["word"] != null ? String.Format("\\b{0}\\b", node.Attributes["word"].Value) : node.Attributes["search"].Value;
                        _replacements.Add(key, node.Attributes["replace"].Value);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        #region Compression

        public String CompressHtml(String html)
        {
            return System.Html.HtmlHelpers.ProcessStringHtml(html, this.CompressHtml);
        }

        public void CompressHtml(HtmlAgilityPack.HtmlDocument document)
        {
            if (_level == null || String.IsNullOrEmpty(_language))
            {
                throw new InvalidOperationException("You must choose level and language before compression");
            }
            // The dictionary file is read again on every call, so edits to the XML take effect on
            // the next compression.
            LoadReplacements();
            var nodes = document.DocumentNode.SelectNodes("//text()");
            if (nodes != null)
            {
                foreach (HtmlTextNode node in nodes)
                {
                    // The text is compressed with its entities decoded and encoded again, so no
                    // replacement or joined word can break an entity such as "&eacute;".
                    node.InnerHtml = HtmlAgilityPack.HtmlDocument.HtmlEncode(CompressText(HtmlEntity.DeEntitize(node.Text)));
                }
            }
        }

        public String CompressText(String text)
        {
            // Empty text is returned unchanged. Null text is not accepted.
            if (text.Length == 0)
            {
                return text;
            }
            if (_replacements == null)
            {
                LoadReplacements();
            }
            if (LowerText)
            {
                // Replacements match case-insensitively anyway. Lowering mainly fixes the case of
                // text no entry touches.
                text = text.ToLower();
            }
            foreach (KeyValuePair<String, String> search in _replacements)
            {
                text = Regex.Replace(text, search.Key, search.Value, RegexOptions.IgnoreCase);
            }
            if (JoinWords)
            {
                // Uppercases the first word character of each line. This swaps one character in
                // place, so the match indexes taken before the loop stay valid.
                foreach (Match match in Regex.Matches(text, "^(\\w)", RegexOptions.Multiline))
                {
                    String c = match.Groups[1].Value;
                    text = text.Remove(match.Index, 1).Insert(match.Index, c.ToUpper());
                }
                // Removes each space or punctuation mark that comes before a word character and
                // capitalizes that character, e.g. "Hola que tal." becomes "HolaQueTal.". Replace
                // hits every copy of the match, not only this one.
                foreach (Match match in Regex.Matches(text, "[ ,;.\\?\\!](\\w)"))
                {
                    text = text.Replace(match.Value, match.Groups[1].Value.ToUpper());
                }
            }
            return text;
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Lists dictionary file names, lowercased, found next to the executable. An empty array is
        /// returned if the folder is missing.
        /// </summary>
        public static String[] AvailableLanguages
        {
            get
            {
                var lang = new List<String>();
                String dictPath = TextCompressor.DictionariesPath;
                if (Directory.Exists(dictPath))
                {
                    foreach (string file in Directory.GetFiles(dictPath, "*.xml"))
                    {
                        var name = Path.GetFileNameWithoutExtension(file).ToLower();
                        lang.Add(name);
                    }
                }
                return lang.ToArray();
            }
        }

        public static String CompressText(String text, CompressionLevel level, String language = "es")
        {
            var sms = new TextCompressor();
            sms.Level = level;
            sms.Language = language;
            return sms.CompressText(text);
        }

        #endregion

        private String _language;
        private CompressionLevel? _level;
        /// <summary>
        /// Pattern to replacement; set back to null whenever Level or Language actually changes.
        /// </summary>
        private Dictionary<String, String> _replacements;
    }
}
