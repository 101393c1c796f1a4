/*
 * Finds the main words of an HTML text. SplitWords strips nothing itself: it takes plain text,
 * pulls out runs of letters, lower-cases them, and drops the language's stop words and words under
 * three letters. CountWords tallies those words, and GetKeywords ranks the tally of the tag-free
 * text. HtmlSummarizer calls SplitWords and CountWords too, so any change to the filtering also
 * changes its scores. The stop-word table and the regex are static and are only read after they
 * are built.
 */
using System;
using System.Collections.Generic;
using System.Html;
using System.Text.RegularExpressions;

namespace Chuletas
{
    /// <summary>
    /// The keywords of an HTML text: its most frequent words, less the stop words of its language.
    /// </summary>
    internal class HtmlKeywords
    {
        /// <summary>
        /// Caps the length of the array GetKeywords returns.
        /// </summary>
        private const int MaxKeywords = 8;

        /// <summary>Stop words by language code, separated by spaces.</summary>
        private static readonly Dictionary<string, string> StopWordLists = new Dictionary<string, string>
        {
            { "es", "a al algo algunas algunos ante antes aquel aquella aquellas aquellos aqui asi aun aunque bien cada casi como con contra cual cuales cuando de del desde donde dos durante el ella ellas ellos en entre era eran es esa esas ese eso esos esta estaba estan estar estas este esto estos fue fueron ha hace hacia han hasta hay la las le les lo los mas me mi mientras mismo muy nada ni no nos o otra otras otro otros para pero poco por porque puede pueden que quien se sea segun ser si sido siempre sin sobre su sus tambien tan tanto te tiene tienen todo todos tras tu un una unas uno unos y ya yo él está están también más qué así aquí según sí tú" },
            { "en", "a about after all also an and any are as at be been before being between both but by can could did do does each for from had has have he her here him his how if in into is it its just like more most no not of on one only or other our out over she so some such than that the their them then there these they this those through to too under up very was we were what when where which while who why will with would you your" },
            { "ca", "a al als amb aquest aquesta com de del dels el els em en es és i la les li lo més no o per perquè però que què se ser si són també un una uns" },
            { "gl", "a ao aos as co coa como con da das de do dos e é en entre ela el eles na nas no non nos o os ou para pero por que se ser sen seu súa un unha" },
            { "eu", "a bat baina bere beste da dira du eta edo ez ere hau hori ha hura ko ta zen zuen" },
            { "pt", "a ao aos as com como da das de do dos e é em entre ela ele eles na nas no nos o os ou para pela pelo por que se ser sem seu sua um uma" },
            { "fr", "a au aux avec ce ces dans de des du elle en est et il ils la le les leur mais ne nous on ou par pas pour qu que qui sa se ses son sont sur un une vous" },
            { "it", "a al alla che con da dei del della di e è gli i il in la le lo ma nel non per più si sono su tra un una" },
            { "de", "aber als am an auch auf aus bei das dem den der des die ein eine einen einer es für hat ich im in ist mit nicht oder sich sie sind und von war wie zu zum zur" }
        };

        /// <summary>
        /// Matches word characters other than digits and underscore, so "abc123def_xyz" yields
        /// "abc", "def" and "xyz".
        /// </summary>
        private static readonly Regex WordRegex = new Regex(@"[^\W\d_]+", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>The two-letter code of the text's language; null or empty keeps every word.</summary>
        public string Language { get; set; }

        /// <summary>
        /// Up to eight words of the text, lower-cased, most frequent first (ties in text order),
        /// leaving out stop words and words of fewer than three letters.
        /// </summary>
        public string[] GetKeywords(string html)
        {
            // The whole text is counted at once. A null or unknown Language applies no stop words.
            Dictionary<string, int> frequencies = CountWords(HtmlUtilities.RemoveTagsFormat(html), Language);
            var words = new List<string>(frequencies.Keys);
            // Keeps each word's position in the key list to break ties, because List.Sort is not
            // stable and equal counts could otherwise come out in any order.
            var order = new Dictionary<string, int>();
            for (int i = 0; i < words.Count; i++)
            {
                order[words[i]] = i;
            }
            // Sorts by higher count first. For example, counts {cell:3, wall:1, energy:3} give
            // cell, energy, wall.
            words.Sort((a, b) => frequencies[a] != frequencies[b] ? frequencies[b].CompareTo(frequencies[a]) : order[a].CompareTo(order[b]));
            // Math.Min lets a text with fewer than eight words return all of them; text with no
            // words returns an empty array.
            return words.GetRange(0, Math.Min(MaxKeywords, words.Count)).ToArray();
        }

        /// <summary>The content words of the text, lower-cased, with their counts, in text order.</summary>
        internal static Dictionary<string, int> CountWords(string text, string language)
        {
            var frequencies = new Dictionary<string, int>();
            foreach (string word in SplitWords(text, language))
            {
                int count;
                // A word seen for the first time leaves count at 0, so it is stored as 1.
                frequencies.TryGetValue(word, out count);
                frequencies[word] = count + 1;
            }
            return frequencies;
        }

        /// <summary>The content words of the text, lower-cased, in text order.</summary>
        internal static List<string> SplitWords(string text, string language)
        {
            string stopWords;
            // The language code is matched in lower case, so "ES" finds "es". An unmatched code
            // leaves stopWords null.
            StopWordLists.TryGetValue((language ?? string.Empty).ToLowerInvariant(), out stopWords);
            // Splitting an empty list gives a set holding only the empty string, which no word of
            // three letters or more can match.
            var stop = new HashSet<string>((stopWords ?? string.Empty).Split(' '));
            var words = new List<string>();
            foreach (Match match in WordRegex.Matches(text ?? string.Empty))
            {
                string word = match.Value.ToLowerInvariant();
                // The length is checked after lower-casing, so "Casa" is kept as "casa" and "de"
                // is dropped even without a stop list.
                if (word.Length >= 3 && !stop.Contains(word))
                {
                    words.Add(word);
                }
            }
            return words;
        }
    }
}
