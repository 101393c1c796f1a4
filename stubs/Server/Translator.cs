// Stand-in for the translation service: language detection from common words, translation through a small word list (words.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Server
{
    internal static class Translator
    {
        /// <summary>Common words of each language the program offers for a document.</summary>
        static readonly Dictionary<string, string[]> CommonWords = new Dictionary<string, string[]>
        {
            { "es", "el la los las de que y en un una es por para con no se del al lo como más pero sus le ya este esta son".Split(' ') },
            { "en", "the of and to in is that it for was on are with as be this by have not or from at which you".Split(' ') },
            { "ca", "el la els les de que i en un una és per amb no es del al com més però dels aquest això són".Split(' ') },
            { "gl", "o a os as de que e en un unha é por para con non se do da dos das como máis pero".Split(' ') },
            { "eu", "eta da ez bat du dira ere baina hau edo izan zen behar dute egin bere dago".Split(' ') },
            { "de", "der die das und ist nicht ein eine zu den von mit sich des auf für im dem sind".Split(' ') },
            { "pt", "o a os as de que e em um uma é por para com não se do da dos das como mais mas".Split(' ') },
            { "fr", "le la les de et est un une des du en que qui pas pour sur dans avec ce il sont".Split(' ') },
            { "it", "il lo la gli le di che e è un una per non con del della sono come più ma".Split(' ') },
        };

        /// <summary>GET detect?q=text&amp;v=1.0</summary>
        public static Response Detect(Request r)
        {
            double confidence;
            bool reliable;
            string language = DetectLanguage(r.Query["q"] ?? "", out confidence, out reliable);
            if (language == null)
                return Json(null, "Unable to detect language", 400);
            return Json(string.Format(CultureInfo.InvariantCulture, "{{\"language\":\"{0}\",\"isReliable\":{1},\"confidence\":{2}}}",
                language, reliable ? "true" : "false", confidence), null, 200);
        }

        /// <summary>POST q, langpair=from|to (from empty: detected), format=text|html, v=1.0</summary>
        public static Response Translate(Request r)
        {
            Response refused = Response.PostOnly(r);
            if (refused != null)
                return refused;
            var form = r.Form;
            string text = form["q"] ?? "";
            string[] pair = (form["langpair"] ?? "").Split('|');
            if (pair.Length != 2)
                return Json(null, "invalid translation language pair", 400);
            string from = pair[0].ToLowerInvariant(), to = pair[1].ToLowerInvariant(), detected = null;
            if (from.Length == 0)
            {
                double confidence;
                bool reliable;
                from = detected = DetectLanguage(text, out confidence, out reliable);
                if (from == null)
                    return Json(null, "Unable to detect language", 400);
            }
            List<string[]> rows = WordList();
            int source = Array.IndexOf(rows[0], from), target = Array.IndexOf(rows[0], to);
            if (source < 0 || target < 0)
                return Json(null, "invalid translation language pair", 400);
            var map = new Dictionary<string, string>();
            foreach (string[] row in rows.Skip(1))
                map[row[source]] = row[target];

            // In html only the text between tags is translated.
            bool html = string.Equals(form["format"], "html", StringComparison.OrdinalIgnoreCase);
            // Each \w+ run is looked up alone and replaced in place, so word order, grammar and
            // any word missing from words.txt stay as typed, unlike a real translation service.
            string translated = string.Concat((html ? Regex.Split(text, "(<[^>]*>)") : new[] { text }).Select(part =>
                html && part.StartsWith("<") ? part : Regex.Replace(part, @"\w+", m => MapWord(m.Value, map))));
            string data = "{\"translatedText\":" + Quote(translated) + (detected != null ? ",\"detectedSourceLanguage\":" + Quote(detected) : "") + "}";
            return Json(data, null, 200);
        }

        /// <summary>The language whose common words occur most in the text; null when none occurs.</summary>
        static string DetectLanguage(string text, out double confidence, out bool reliable)
        {
            string[] words = Regex.Matches(text.ToLowerInvariant(), @"\w+").Cast<Match>().Select(m => m.Value).ToArray();
            // Only the nine languages in CommonWords can ever come out here, where a real
            // detection service recognizes many more.
            var scores = CommonWords.Select(l => new { Language = l.Key, Hits = words.Count(l.Value.Contains) })
                .OrderByDescending(s => s.Hits).ToArray();
            confidence = words.Length == 0 ? 0 : Math.Round((double)scores[0].Hits / words.Length, 2);
            reliable = confidence >= 0.3 && scores[0].Hits > scores[1].Hits;
            return scores[0].Hits == 0 ? null : scores[0].Language;
        }

        /// <summary>words.txt: a header of language codes, then one word per language on each line.</summary>
        static List<string[]> WordList()
        {
            return File.ReadAllLines(Path.Combine(Program.Home, "words.txt"), Encoding.UTF8)
                .Where(line => line.Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split('\t')).ToList();
        }

        static string MapWord(string word, Dictionary<string, string> map)
        {
            string found;
            if (!map.TryGetValue(word.ToLowerInvariant(), out found))
                return word;
            if (word.Length > 1 && word == word.ToUpperInvariant())
                return found.ToUpperInvariant();
            return char.IsUpper(word[0]) ? char.ToUpperInvariant(found[0]) + found.Substring(1) : found;
        }

        static Response Json(string responseData, string details, int status)
        {
            string json = string.Format("{{\"responseData\":{0},\"responseDetails\":{1},\"responseStatus\":{2}}}",
                responseData ?? "null", details == null ? "null" : Quote(details), status);
            return new Response { ContentType = "text/javascript; charset=utf-8", Body = Encoding.UTF8.GetBytes(json) };
        }

        static string Quote(string text)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in text)
            {
                if (c == '"' || c == '\\')
                    sb.Append('\\').Append(c);
                else if (c < ' ' || c == '<' || c == '>')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.Append('"').ToString();
        }
    }
}
