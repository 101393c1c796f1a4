using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Chuletas
{
    /// <summary>
    /// A thesaurus of one language, read from the system's mythes packages
    /// (/usr/share/mythes/th_xx_YY_v2.idx and .dat).
    /// </summary>
    internal class Synonyms
    {
        private const string ThesaurusFolder = "/usr/share/mythes";

        /// <summary>Word to the byte offset of its entry in the .dat file.</summary>
        private readonly Dictionary<string, long> _index;
        private readonly string _dataPath;
        private readonly Encoding _encoding;

        private Synonyms(string indexPath)
        {
            _dataPath = indexPath.Substring(0, indexPath.Length - ".idx".Length) + ".dat";
            _index = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
            // The index is "encoding", "entry count", then one "word|offset" line per word.
            using (var reader = new StreamReader(indexPath, Encoding.ASCII))
            {
                _encoding = GetEncoding(reader.ReadLine());
            }
            using (var reader = new StreamReader(indexPath, _encoding))
            {
                reader.ReadLine();
                reader.ReadLine();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int bar = line.LastIndexOf('|');
                    long offset;
                    if (bar > 0 && long.TryParse(line.Substring(bar + 1), out offset) && !_index.ContainsKey(line.Substring(0, bar)))
                    {
                        _index.Add(line.Substring(0, bar), offset);
                    }
                }
            }
        }

        /// <summary>The two-letter codes of the languages with an installed thesaurus.</summary>
        public static string[] AvailableLanguages
        {
            get
            {
                var languages = new List<string>();
                if (Directory.Exists(ThesaurusFolder))
                {
                    foreach (string file in Directory.GetFiles(ThesaurusFolder, "th_*_v2.idx"))
                    {
                        string name = Path.GetFileName(file);
                        string language = name.Substring(3, name.IndexOf('_', 3) - 3).ToLowerInvariant();
                        if (!languages.Contains(language))
                        {
                            languages.Add(language);
                        }
                    }
                }
                return languages.ToArray();
            }
        }

        /// <summary>The thesaurus of a two-letter language code, or null when none is installed.</summary>
        public static Synonyms Load(string language)
        {
            string index = SpellChecker.FindLanguageFile(ThesaurusFolder, "th_", language, "_v2.idx");
            return index == null ? null : new Synonyms(index);
        }

        /// <summary>
        /// The synonyms of every meaning of the word (any case), each once, without the word
        /// itself, antonyms or the thesaurus' notes in parentheses; empty when the word is unknown.
        /// </summary>
        public List<string> FindSynonyms(string word)
        {
            var result = new List<string>();
            long offset;
            if (string.IsNullOrEmpty(word) || !_index.TryGetValue(word, out offset))
            {
                return result;
            }
            using (var stream = new FileStream(_dataPath, FileMode.Open, FileAccess.Read))
            {
                stream.Seek(offset, SeekOrigin.Begin);
                var reader = new StreamReader(stream, _encoding);
                // An entry is "word|meaning count", then per meaning "(part of speech)|syn|syn...".
                string[] head = (reader.ReadLine() ?? string.Empty).Split('|');
                int meanings;
                if (head.Length < 2 || !int.TryParse(head[1], out meanings))
                {
                    return result;
                }
                for (int i = 0; i < meanings; i++)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    string[] terms = line.Split('|');
                    for (int j = 1; j < terms.Length; j++)
                    {
                        string term = terms[j];
                        int note = term.IndexOf('(');
                        if (note >= 0)
                        {
                            if (term.IndexOf("antonym", note, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                continue;
                            }
                            term = term.Substring(0, note);
                        }
                        term = term.Trim();
                        if (term.Length > 0 && string.Compare(term, word, StringComparison.OrdinalIgnoreCase) != 0 && !result.Contains(term))
                        {
                            result.Add(term);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>The encoding named on the index's first line ("ISO8859-1", "UTF-8"...).</summary>
        private static Encoding GetEncoding(string name)
        {
            name = (name ?? string.Empty).Trim();
            if (name.StartsWith("ISO8859", StringComparison.OrdinalIgnoreCase))
            {
                name = "iso-8859" + name.Substring(7);
            }
            try
            {
                return Encoding.GetEncoding(name);
            }
            catch (ArgumentException)
            {
                return Encoding.UTF8;
            }
        }
    }
}
