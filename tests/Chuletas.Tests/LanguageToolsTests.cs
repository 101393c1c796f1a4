/*
 * Exercises the text analysis tools on Spanish and English samples. They are the quality analyzer
 * that grades each section of a document, the spell checker and the quality factor built on it,
 * Levenshtein similarity, the HTML summarizer and keyword extractor, and the synonym lists.
 * Documents come from MakeDocument, which fills subject, course and language with valid values, so
 * only the title or text under test can raise an error. The summary and keyword tests share one
 * sample text whose two off-topic sentences show what gets dropped.
 */
using System;
using Chuletas.Web;
using Xunit;

namespace Chuletas.Tests
{
    /// <summary>Quality check, spelling, similarity, summary, keywords and synonyms.</summary>
    public class LanguageToolsTests
    {
        /// <summary>The analysis uses the built-in rules, not ones another test downloaded.</summary>
        public LanguageToolsTests()
        {
            // File.Delete does not throw when the file is absent, so the first test to run needs
            // no setup.
            System.IO.File.Delete(WebTests.QualityTestPath);
        }

        private static Document MakeDocument(string title, string text)
        {
            return new Document
            {
                Title = title,
                Text1 = text,
                Subject = WebSubject.GetByValue(6),
                Course = WebCourse.GetByValue(4),
                Language = WebLanguage.GetByValue("es")
            };
        }

        [Fact]
        public void QualityAnalysisFailsTheGroupThatMatches()
        {
            // Main.DockingAndUpload.cs: new QualityAnalyzer().AnalyzeDocument(doc, strict)
            DocumentQualityReport good = new QualityAnalyzer().AnalyzeDocument(MakeDocument("Tema 3: la célula", "<p>La célula es la unidad básica de la vida.</p>"), true);
            Assert.True(good.Success);

            // One bold insult fails only the Text section, with ErrorType.Insult and the word
            // itself as the message. Even in strict mode the user may still ignore it, so
            // CanIgnoreErrors is true.
            DocumentQualityReport bad = new QualityAnalyzer().AnalyzeDocument(MakeDocument("Tema 3: la célula", "<p>La célula es la unidad básica, <b>idiota</b>.</p>"), true);
            Assert.False(bad.Success);
            Assert.True(bad.CanIgnoreErrors);
            Assert.Equal(ErrorType.Insult, bad[DocumentSection.Text].ErrorType);
            Assert.Equal("idiota", bad[DocumentSection.Text].ErrorMessage);
            Assert.True(bad[DocumentSection.Title].Success);
        }

        /// <summary>
        /// Each row gives a title, the expected ErrorType name and the exact message, with null
        /// where the rule gives none. For "Chuleta de historia" the message is the lower-case
        /// "chuleta", while "Apuntes" comes back as written.
        /// </summary>
        [Theory]
        [InlineData("abc", "TooShort", null)]
        [InlineData("Historia @ 1º", "BadSet", "Historia @ 1º")]
        [InlineData("Chuleta de historia", "BadDescription", "chuleta")]
        [InlineData("Apuntes", "BadDescription", "Apuntes")]
        [InlineData("2024-2025", "Number", null)]
        [InlineData("La revolución franceeeesa", "RepeatedLetters", "eeee")]
        [InlineData("Los reyes de Asturias", "None", null)]
        public void TitleRules(string title, string error, string message)
        {
            DocumentSectionQualityReport report = new QualityAnalyzer().AnalyzeSection(MakeDocument(title, "<p>texto</p>"), DocumentSection.Title);

            // Compared as a string so that InlineData can name the enum values.
            Assert.Equal(error, report.ErrorType.ToString());
            Assert.Equal(message, report.ErrorMessage);
        }

        [Fact]
        public void MisspelledTitleGivesSuggestionsAndEmptySectionsCannotBeIgnored()
        {
            // The typo message pairs each misspelt word with its suggestion after a colon.
            DocumentSectionQualityReport typo = new QualityAnalyzer().AnalyzeSection(MakeDocument("Fotosintesis en los vejetales", "<p>texto</p>"), DocumentSection.Title);
            Assert.Equal(ErrorType.Typo, typo.ErrorType);
            Assert.Contains("Fotosintesis: Fotosíntesis", typo.ErrorMessage);

            // Consonant-only text plus a missing course: the Empty error on the course cannot be
            // ignored, so CanIgnoreErrors is false.
            Document empty = MakeDocument("Los reyes de Asturias", "<p>bcdfghjkl mnp</p>");
            empty.Course = null;
            DocumentQualityReport report = new QualityAnalyzer().AnalyzeDocument(empty, true);
            Assert.Equal(ErrorType.TooManyConsonants, report[DocumentSection.Text].ErrorType);
            Assert.Equal(ErrorType.Empty, report[DocumentSection.Course].ErrorType);
            Assert.False(report.CanIgnoreErrors);

            // Without strict mode, even a one-letter title and an insult pass.
            DocumentQualityReport lax = new QualityAnalyzer().AnalyzeDocument(MakeDocument("x", "<p>idiota</p>"), false);
            Assert.True(lax.Success);
        }

        [Fact]
        public void SpellCheckerSpellsAndSuggests()
        {
            SpellChecker spanish = SpellChecker.Load("es");
            Assert.Equal("es", spanish.Language);
            Assert.True(spanish.Spell("célula"));
            Assert.False(spanish.Spell("celula"));
            Assert.Contains("célula", spanish.Suggest("celula"));
            Assert.Contains("receive", SpellChecker.Load("en").Suggest("recieve"));
            // An unknown language code gives null instead of throwing.
            Assert.Null(SpellChecker.Load("xx"));

            // Upload's quality field: share of well spelled words (8 of 9).
            float quality = QualityFactor.Calculate(MakeDocument("t", null), "<p>La célula es la unidad</p><p>básica de la vidda</p>");
            // The factor is a percentage of well-spelt words: only "vidda" misses, so 8 of 9 gives
            // 800/9 ≈ 88.889, checked to three decimals.
            Assert.Equal(800f / 9, quality, 3);
        }

        [Fact]
        public void LevenshteinSimilarity()
        {
            // kitten to sitting takes 3 edits and the longer word has 7 letters, so similarity is
            // 1 - 3/7 ≈ 0.571. Empty against null counts as identical (1), null against text as
            // nothing in common (0).
            Assert.Equal(1 - 3f / 7, Levenshtein.GetSimilarity("kitten", "sitting"), 5);
            Assert.Equal(1f, Levenshtein.GetSimilarity("", null));
            Assert.Equal(0f, Levenshtein.GetSimilarity(null, "abc"));
            // Two missing accents in a 29-character sentence still score above 0.9.
            Assert.True(Levenshtein.GetSimilarity("la celula es la unidad basica", "la célula es la unidad básica") > .9f);
        }

        /// <summary>
        /// A heading and six sentences about cells, with two off-topic ones (rain, the neighbour's
        /// dog), so the summary and keyword tests can see which sentences get dropped.
        /// </summary>
        private const string Text =
            "<h1>La célula</h1><p>La célula es la unidad básica de los seres vivos. Todos los seres vivos están formados por células. " +
            "Ayer llovió mucho en la ciudad.</p><p>Las células tienen membrana y citoplasma. La mitocondria produce energía para la célula. " +
            "El perro del vecino ladra por la noche.</p>";

        [Fact]
        public void SummaryKeepsTheBestSentencesInOrder()
        {
            // Summarizer.cs: Percent = 100 - slider, Language = document language.
            HtmlSummarizationResult result = new HtmlSummarizer { Percent = 50, Language = "es" }.Summarize(Text, string.Empty);

            // Percent is the share of plain text kept: at 50 the result has at most half the
            // characters. The heading survives as a paragraph, and the two best sentences come in
            // their original order.
            Assert.True(System.Html.HtmlUtilities.RemoveTags(result.Text).Length <= System.Html.HtmlUtilities.RemoveTags(Text).Length / 2);
            Assert.Equal("<p>La célula</p><p>La célula es la unidad básica de los seres vivos. Todos los seres vivos están formados por células.</p>", result.Text);
            Assert.Equal("célula", result.Keywords[0]);

            // The user's keywords weigh more.
            HtmlSummarizationResult weighted = new HtmlSummarizer { Percent = 20, Language = "es" }.Summarize(Text, "perro, vecino");
            // At 20 percent there is room for one sentence after the heading, and the user's
            // keywords make the dog sentence beat the cell ones.
            Assert.Equal("<p>La célula</p><p>El perro del vecino ladra por la noche.</p>", weighted.Text);
        }

        [Fact]
        public void KeywordsAreTheMostFrequentContentWords()
        {
            // Eight words come back, most frequent first and lower-cased ("ayer"). Stop words are
            // left out, and célula and células count as different words.
            string[] keywords = new HtmlKeywords { Language = "es" }.GetKeywords(Text);

            Assert.Equal(new[] { "célula", "seres", "vivos", "células", "unidad", "básica", "formados", "ayer" }, keywords);
            // With an empty Language, even "the" stays in play, and as the most frequent word it
            // comes first.
            Assert.Equal("the", new HtmlKeywords { Language = "" }.GetKeywords("<p>the the the house</p>")[0]);
        }

        [Fact]
        public void SynonymsOfAWord()
        {
            Assert.Contains("es", Synonyms.AvailableLanguages);
            Assert.Contains("en", Synonyms.AvailableLanguages);

            // SynonymReplace.cs: Synonyms.Load(language), then FindSynonyms per word.
            Synonyms spanish = Synonyms.Load("es");
            // Lookup ignores case ("Casa"), the list has no duplicates, and an unknown word gives
            // an empty list rather than null.
            var casa = spanish.FindSynonyms("Casa");
            Assert.Contains("hogar", casa);
            Assert.Contains("vivienda", casa);
            Assert.Equal(casa.Count, new System.Collections.Generic.HashSet<string>(casa).Count);
            Assert.Empty(spanish.FindSynonyms("xyzzy"));

            var happy = Synonyms.Load("en").FindSynonyms("happy");
            Assert.Contains("glad", happy);
            // The list for happy holds no antonym: "unhappy" is absent.
            Assert.DoesNotContain("unhappy", happy);
            Assert.Null(Synonyms.Load("xx"));
        }
    }
}
