/*
 * Scores a text from 0 to 100 as the share of its words that the spell checker for the document's
 * language accepts. Unless a checker loads and its language matches the document's, ignoring case,
 * the score is 0.
 */
using System;
using System.Text.RegularExpressions;
using System.Html;

namespace Chuletas
{
    class QualityFactor
    {
        public static float Calculate(Document doc, string text)
        {
            SpellChecker spellChecker = SpellChecker.Load(doc.Language.Value);
            float quality = 0;

            if (spellChecker != null && string.Compare(doc.Language.Value, spellChecker.Language, true) == 0)
            {
                int goodWordsCount = 0;

                MatchCollection matches = Regex.Matches(HtmlUtilities.RemoveTagsFormat(text), @"\b\w+\b", RegexOptions.CultureInvariant | RegexOptions.Compiled);
                foreach (Match match in matches)
                {
                    if (spellChecker.Spell(match.Value))
                    {
                        goodWordsCount++;
                    }
                }

                // Max with 1 keeps a text with no words at 0 instead of dividing by zero. Eight
                // good words of ten give 10 * 8 = 80.
                quality = (100f / Math.Max(matches.Count, 1)) * goodWordsCount;
            }
            return quality;
        }
    }
}
