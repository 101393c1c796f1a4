using System;
using System.Collections.Generic;
using System.Html;
using System.Text;
using System.Text.RegularExpressions;

namespace Chuletas
{
    /// <summary>What HtmlSummarizer gives: the summary and the keywords found in the text.</summary>
    internal class HtmlSummarizationResult
    {
        /// <summary>The summary, one paragraph per paragraph of the text that kept a sentence.</summary>
        public string Text { get; set; }

        /// <summary>The keywords detected in the text (HtmlKeywords).</summary>
        public string[] Keywords { get; set; }
    }

    /// <summary>
    /// Summarizes an HTML text by keeping its sentences of highest score, in their order. A
    /// sentence scores the mean frequency of its content words in the whole text; the keywords
    /// given count three times more.
    /// </summary>
    internal class HtmlSummarizer
    {
        private const int KeywordWeight = 3;

        private static readonly Regex SentenceRegex = new Regex(@"[^.!?…]+(?:[.!?…]+|$)", RegexOptions.Compiled);

        /// <summary>The share of the text to keep, 1 to 100 (in letters).</summary>
        public int Percent { get; set; }

        /// <summary>The two-letter code of the text's language (stop words); may be null.</summary>
        public string Language { get; set; }

        /// <summary>
        /// Summarizes html. keywords are the user's words separated by commas (may be empty); the
        /// result's Keywords are those found in the text. Uses no shared state (thread-safe).
        /// </summary>
        public HtmlSummarizationResult Summarize(string html, string keywords)
        {
            var detected = new HtmlKeywords { Language = Language }.GetKeywords(html);

            var userWords = new HashSet<string>();
            foreach (string keyword in (keywords ?? string.Empty).Split(','))
            {
                userWords.UnionWith(HtmlKeywords.SplitWords(keyword, Language));
            }

            // Paragraphs are the lines of the text; each is split in sentences.
            var paragraphs = new List<List<string>>();
            int totalLength = 0;
            foreach (string line in HtmlUtilities.RemoveTagsFormat(html).Split('\n'))
            {
                var sentences = new List<string>();
                foreach (Match match in SentenceRegex.Matches(line.Replace('\u00A0', ' ')))
                {
                    string sentence = match.Value.Trim();
                    if (sentence.Length > 0)
                    {
                        sentences.Add(sentence);
                        totalLength += sentence.Length;
                    }
                }
                paragraphs.Add(sentences);
            }

            Dictionary<string, int> frequencies = HtmlKeywords.CountWords(HtmlUtilities.RemoveTagsFormat(html), Language);
            var scores = new List<KeyValuePair<double, string>>();
            foreach (List<string> sentences in paragraphs)
            {
                foreach (string sentence in sentences)
                {
                    List<string> words = HtmlKeywords.SplitWords(sentence, Language);
                    double score = 0;
                    foreach (string word in words)
                    {
                        int frequency;
                        frequencies.TryGetValue(word, out frequency);
                        score += userWords.Contains(word) ? frequency * KeywordWeight : frequency;
                    }
                    scores.Add(new KeyValuePair<double, string>(words.Count == 0 ? 0 : score / words.Count, sentence));
                }
            }

            // The best sentences are taken while they fit in the wanted length (at least one);
            // equal scores go in text order.
            var indexes = new List<int>();
            for (int i = 0; i < scores.Count; i++)
            {
                indexes.Add(i);
            }
            indexes.Sort((a, b) => scores[a].Key != scores[b].Key ? scores[b].Key.CompareTo(scores[a].Key) : a.CompareTo(b));
            var kept = new HashSet<int>();
            int keptLength = 0;
            int wanted = totalLength * Math.Max(1, Math.Min(100, Percent)) / 100;
            foreach (int index in indexes)
            {
                if (kept.Count == 0 || keptLength + scores[index].Value.Length <= wanted)
                {
                    kept.Add(index);
                    keptLength += scores[index].Value.Length;
                }
            }

            var summary = new StringBuilder();
            int sentenceIndex = 0;
            foreach (List<string> sentences in paragraphs)
            {
                var paragraph = new List<string>();
                foreach (string sentence in sentences)
                {
                    if (kept.Contains(sentenceIndex++))
                    {
                        paragraph.Add(Escape(sentence));
                    }
                }
                if (paragraph.Count > 0)
                {
                    summary.Append("<p>").Append(string.Join(" ", paragraph.ToArray())).Append("</p>");
                }
            }

            return new HtmlSummarizationResult { Text = summary.ToString(), Keywords = detected };
        }

        private static string Escape(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
