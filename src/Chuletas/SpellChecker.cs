using System;
using System.Collections.Generic;
using System.IO;
using WeCantSpell.Hunspell;

namespace Chuletas
{
    /// <summary>
    /// Spell checking of one language on Hunspell, with the dictionaries the system's hunspell
    /// packages install (/usr/share/hunspell/xx_YY.dic and .aff).
    /// </summary>
    internal class SpellChecker
    {
        private const string DictionariesFolder = "/usr/share/hunspell";

        /// <summary>Checkers already loaded, by language; null for a language without dictionary.</summary>
        private static readonly Dictionary<string, SpellChecker> _loaded = new Dictionary<string, SpellChecker>(StringComparer.OrdinalIgnoreCase);

        private readonly WordList _words;

        private SpellChecker(string language, WordList words)
        {
            Language = language;
            _words = words;
        }

        /// <summary>The two-letter code of the checker's language.</summary>
        public string Language { get; private set; }

        /// <summary>
        /// The checker of a two-letter language code, or null when no dictionary of that language
        /// is installed. Dictionaries are read once and shared.
        /// </summary>
        public static SpellChecker Load(string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                return null;
            }
            lock (_loaded)
            {
                SpellChecker checker;
                if (!_loaded.TryGetValue(language, out checker))
                {
                    string dictionary = FindLanguageFile(DictionariesFolder, string.Empty, language, ".dic");
                    checker = dictionary == null ? null : new SpellChecker(language.ToLowerInvariant(), WordList.CreateFromFiles(dictionary));
                    _loaded[language] = checker;
                }
                return checker;
            }
        }

        public bool Spell(string word)
        {
            return _words.Check(word);
        }

        public List<string> Suggest(string word)
        {
            return new List<string>(_words.Suggest(word));
        }

        /// <summary>
        /// The file of folder named prefix + locale + suffix for a two-letter language: the
        /// language's main locale (es_ES, en_US, pt_PT, ca_ES...) or else any locale of it; null
        /// when there is none.
        /// </summary>
        internal static string FindLanguageFile(string folder, string prefix, string language, string suffix)
        {
            if (string.IsNullOrEmpty(language) || !Directory.Exists(folder))
            {
                return null;
            }
            language = language.ToLowerInvariant();
            string region;
            switch (language)
            {
                case "en":
                    region = "US";
                    break;
                case "ca":
                case "eu":
                case "gl":
                    region = "ES";
                    break;
                default:
                    region = language.ToUpperInvariant();
                    break;
            }
            string path = Path.Combine(folder, prefix + language + "_" + region + suffix);
            if (File.Exists(path))
            {
                return path;
            }
            string[] files = Directory.GetFiles(folder, prefix + language + "_*" + suffix);
            Array.Sort(files, StringComparer.Ordinal);
            return files.Length > 0 ? files[0] : null;
        }
    }
}
