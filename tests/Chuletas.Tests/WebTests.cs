using System;
using System.Threading;
using Google.Translator;
using Xunit;

namespace Chuletas.Tests
{
    /// <summary>The program's web jobs against the stand-in server.</summary>
    [Collection("Server")]
    public class WebTests
    {
        private readonly ServerFixture _server;

        public WebTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>Starts a job on a thread of its own (no synchronization context) and waits for its completion.</summary>
        private static T Wait<T>(Action<Action<T>> start)
        {
            T result = default(T);
            var done = new ManualResetEventSlim();
            new Thread(() => start(r => { result = r; done.Set(); })).Start();
            Assert.True(done.Wait(30000), "no completion");
            return result;
        }

        private static Detection Detect(string text)
        {
            var translator = new GoogleTranslator();
            return Wait<Detection>(done => { translator.DetectionCompleted += d => done(d); translator.DetectLanguageAsync(text); });
        }

        [Fact]
        public void DetectsTheLanguageOfASpanishAndOfAnEnglishText()
        {
            Detection spanish = Detect("La célula es la unidad básica de los seres vivos y tiene un núcleo con el material genético.");
            Detection english = Detect("The cell is the basic unit of life and it has a nucleus with the genetic material.");

            Assert.False(spanish.Error, spanish.ErrorString);
            Assert.Equal("es", spanish.DetectedLanguage.ISO);
            Assert.True(spanish.Reliable);
            Assert.Equal("en", english.DetectedLanguage.ISO);
            Assert.InRange(english.Confidence, 0.2, 1);
            Assert.True(Detect("xyz 123").Error);
        }

        [Fact]
        public void TranslatesAnHtmlTextFromTheDetectedLanguage()
        {
            var translator = new GoogleTranslator();
            var translation = new Translation { Text = "<p>The <b>big</b> dog and the small cat</p>", To = new GoogleLanguage { ISO = "es" }, ContentType = ContentType.Html };

            Translation result = Wait<Translation>(done => { translator.TranslationCompleted += t => done(t); translator.TranslateAsync(translation); });

            Assert.False(result.Error, result.ErrorString);
            Assert.Equal("<p>The <b>grande</b> perro y the pequeño gato</p>", result.TranslatedText);
            Assert.Equal("en", result.DetectedLanguage.ISO);
        }
    }
}
