/*
 * Rates each section of a document and reports the first problem found as an ErrorType with an
 * optional detail string. Title and text checks run a fixed sequence: emptiness, length, regex
 * rule groups from QualityTest, number detection, spelling and long consonant runs. The first
 * failing step decides the report. The language selects which rule groups and spell checker apply;
 * when it is unset, it is taken from the first document analyzed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Html;

namespace Chuletas
{
	class QualityAnalyzer
	{
		private const RegexOptions regexSettings = RegexOptions.CultureInvariant | RegexOptions.Compiled;

		/// <summary>
		/// Holds the rules loaded at construction. Its LastMatch is read right after a failed
		/// DoTest to report the text that matched.
		/// </summary>
		private readonly QualityTest _tests;

		public QualityAnalyzer()
		{
			_tests = new QualityTest();
		}

		public string Language
		{
			get { return _tests.Language; }
			set { _tests.Language = value; }
		}

		/// <summary>
		/// Produces one report per DocumentSection value, in the enum's order. A value the switch
		/// does not handle makes this throw.
		/// </summary>
		public DocumentQualityReport AnalyzeDocument(Document document, bool strict = true)
		{
			List<DocumentSectionQualityReport> qualities = new List<DocumentSectionQualityReport>();
			foreach(DocumentSection docSection in Enum.GetValues(typeof(DocumentSection)))
			{
				qualities.Add(AnalyzeSection(document, docSection, strict));
			}

			return new DocumentQualityReport(qualities.ToArray());
		}
		public DocumentSectionQualityReport AnalyzeSection(Document document, DocumentSection section, bool strict = true)
		{
			switch (section)
			{
				case DocumentSection.Title:
					return AnalyzeSection(document, section, document.Title, strict);
				case DocumentSection.Text:
					return AnalyzeSection(document, section, document.Text, strict);
				case DocumentSection.Course:
					return AnalyzeSection(document, section, document.Course, strict);
				case DocumentSection.Subject:
					return AnalyzeSection(document, section, document.Subject, strict);
				case DocumentSection.Language:
					return AnalyzeSection(document, section, document.Language, strict);
				default:
					throw new ArgumentOutOfRangeException("section");
			}
		}
		/// <summary>
		/// Checks sectionValue in place of the stored property, so any value can be tested for a
		/// section. With strict false, title and text get only an emptiness check, and the other
		/// sections are only checked for null.
		/// </summary>
		public DocumentSectionQualityReport AnalyzeSection(Document document, DocumentSection section, object sectionValue, bool strict = true)
		{
			// Only fills an unset language, so on a reused analyzer the first document's language
			// keeps applying to later ones.
			if (Language == null && document.Language != null)
				Language = document.Language.Value;

			switch (section)
			{
				case DocumentSection.Title:
					if(strict)
						return AnalyzeTitle(document, sectionValue as string);
					return new DocumentSectionQualityReport(section, string.IsNullOrWhiteSpace((sectionValue ?? string.Empty).ToString()) ? ErrorType.Empty : ErrorType.None);

				case DocumentSection.Text:
					if (strict && sectionValue != null)
						return AnalyzeText(HtmlUtilities.RemoveTags(sectionValue.ToString()).ToLower(), DocumentSection.Text);
					return new DocumentSectionQualityReport(section, string.IsNullOrWhiteSpace((sectionValue ?? string.Empty).ToString()) ? ErrorType.Empty : ErrorType.None);

				case DocumentSection.Course:
					return new DocumentSectionQualityReport(section, (sectionValue == null) ? ErrorType.Empty : ErrorType.None);

				case DocumentSection.Subject:
					return new DocumentSectionQualityReport(section, (sectionValue == null) ? ErrorType.Empty : ErrorType.None);

				case DocumentSection.Language:
					return new DocumentSectionQualityReport(section, (sectionValue == null) ? ErrorType.Empty : ErrorType.None);

				default:
					throw new ArgumentOutOfRangeException("section");
			}
		}

		private DocumentSectionQualityReport AnalyzeTitle(Document document, string title)
		{
			// The checked form is tag-free, trimmed, lower case and without accents, so "Ácido"
			// becomes "acido". Reports that carry the title itself still give the original text.
			string titleCheckText = string.IsNullOrEmpty(title) ? null : RemoveDiacritics(HtmlUtilities.RemoveTags(title).Trim().ToLower());

            if (string.IsNullOrEmpty(titleCheckText))
            {
                // Empty title is bad
                return new DocumentSectionQualityReport(DocumentSection.Title, ErrorType.Empty);
            }

            // Length is counted after trimming, so " abc " has three characters and is TooShort.
            if (titleCheckText.Length < 4)
            {
                // Too short title is bad
                return new DocumentSectionQualityReport(DocumentSection.Title, ErrorType.TooShort);
            }

            if (!_tests.DoTest(TestType.BadSet, titleCheckText))
            {
                return new DocumentSectionQualityReport(DocumentSection.Title, ErrorType.BadSet, title);
            }

            if (!_tests.DoTest(TestType.BadTitleWords, titleCheckText))
            {
                return new DocumentSectionQualityReport(DocumentSection.Title, ErrorType.BadDescription, _tests.LastMatch);
            }

            if (!_tests.DoTest(TestType.BadTitles, titleCheckText))
            {
                return new DocumentSectionQualityReport(DocumentSection.Title, ErrorType.BadDescription, title);
            }

            double no;
            // A title counts as a number when it parses as a double in the current culture, for
            // example "2024", or when a Numbers rule matches.
            if (double.TryParse(titleCheckText, out no) || !_tests.DoTest(TestType.Numbers, titleCheckText))
            {
                // The title can't be a number
                return new DocumentSectionQualityReport(DocumentSection.Title, ErrorType.Number);
            }

			var spell = SpellChecker.Load(_tests.Language);
			if (spell != null)
			{
				// Words come from the original title, not the normalized one, so tags and capitals
				// reach the spell checker.
				var matchesSpell = Regex.Matches(title, @"\b\w+\b", regexSettings);
                var fails = new List<string>();
                
                foreach(Match match in matchesSpell)
				{
                    if (!spell.Spell(match.Value))
                        fails.Add(match.Value);
                }

				// At least half the words, rounded away from zero, must fail: 3 words need
				// round(1.5) = 2 failures, and 1 word needs 1. The Count > 0 test keeps a title
				// with no words from meeting the zero threshold.
				if (fails.Count > 0 && fails.Count >= Math.Round(matchesSpell.Count / 2.0, 0, MidpointRounding.AwayFromZero))
				{
					var suggests = string.Empty;

					foreach (var word in fails)
						suggests += string.Format("\r\n{0}: {1}", word, string.Join(", ", spell.Suggest(word).ToArray()));

					return new DocumentSectionQualityReport(DocumentSection.Title, ErrorType.Typo, suggests);
				}
			}

			// Titles reject consonant runs of five or more, against eight for body text.
			return AnalyzeText(titleCheckText, DocumentSection.Title, 5);
		}
		private DocumentSectionQualityReport AnalyzeText(string text, DocumentSection section, int maxConsonants = 8)
		{
            if (string.IsNullOrEmpty(text))
            {
                return new DocumentSectionQualityReport(section, ErrorType.Empty);
            }
            // Letters are tested only against a-z, so text with no unaccented Latin letter, such
            // as "1234" or "ñ", is also reported Empty.
            if (!Regex.IsMatch(text, @"[a-z]", regexSettings))
            {
                return new DocumentSectionQualityReport(section, ErrorType.Empty);
            }
            if (!_tests.DoTest(TestType.Insults, text))
            {
                return new DocumentSectionQualityReport(section, ErrorType.Insult, _tests.LastMatch);
            }
            if (!_tests.DoTest(TestType.BlackList, text))
            {
                return new DocumentSectionQualityReport(section, ErrorType.BlackList, _tests.LastMatch);
            }
            if (!_tests.DoTest(TestType.RepeatedLetters, text))
            {
                return new DocumentSectionQualityReport(section, ErrorType.RepeatedLetters, _tests.LastMatch);
            }

            // [a-z-[aeiouy]] is class subtraction, leaving the consonants without y. With 8, a run
            // like "bcdfghjk" matches and becomes the detail.
            Match consonantsMatch = Regex.Match(text, @"[a-z-[aeiouy]]{" + maxConsonants + ",}", regexSettings);
            if (consonantsMatch.Success)
            {
                return new DocumentSectionQualityReport(section, ErrorType.TooManyConsonants, consonantsMatch.Value);
            }

			return new DocumentSectionQualityReport(section, ErrorType.None);
		}

		private static string RemoveDiacritics(string text)
		{
			// FormD splits an accented letter into a base letter plus a combining mark, so é
			// becomes e and U+0301. Dropping NonSpacingMark characters keeps only the base letter.
			string stFormD = text.Normalize(NormalizationForm.FormD);
			StringBuilder sb = new StringBuilder();

			for (int ich = 0; ich < stFormD.Length; ich++)
			{
				char ch = stFormD[ich];
				if (CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark)
				{
					sb.Append(ch);
				}
			}

			return sb.ToString();
		}
	}
}
