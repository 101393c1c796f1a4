/*
 * Runs the program's network jobs against the server that the shared fixture made the default web
 * proxy. Each asynchronous job starts on a new thread, and its completion event hands the result
 * back through Wait, which blocks the test for up to 30 seconds. The tests cover language
 * detection and translation, then search, download, upload and the offline upload queue. They also
 * cover the update check and installer start, and the quality-rules download. Some tests write a
 * settings file into the server's data folder to change its answers, and delete it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Chuletas.Update;
using Chuletas.Web;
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
            // The result written by the job's thread is read only after the event is set. On a
            // timeout the assertion fails instead of returning the default value.
            Assert.True(done.Wait(30000), "no completion");
            return result;
        }

        private static Detection Detect(string text)
        {
            var translator = new GoogleTranslator();
            // The handler is attached before the call, so a completion raised during the call
            // itself is not missed.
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
            // A string with no recognisable language completes with Error set rather than
            // throwing.
            Assert.True(Detect("xyz 123").Error);
        }

        [Fact]
        public void TranslatesAnHtmlTextFromTheDetectedLanguage()
        {
            var translator = new GoogleTranslator();
            // No source language is given, so the result carries the detected one, en. The HTML
            // content type keeps the tags in the translated text.
            var translation = new Translation { Text = "<p>The <b>big</b> dog and the small cat</p>", To = new GoogleLanguage { ISO = "es" }, ContentType = ContentType.Html };

            Translation result = Wait<Translation>(done => { translator.TranslationCompleted += t => done(t); translator.TranslateAsync(translation); });

            Assert.False(result.Error, result.ErrorString);
            Assert.Equal("<p>The <b>grande</b> perro y the pequeño gato</p>", result.TranslatedText);
            Assert.Equal("en", result.DetectedLanguage.ISO);
        }

        private static Document Sheet(string title, string text)
        {
            // Subject, course and language are all set, so uploads get past the field checks; only
            // the title and body vary.
            return new Document { Title = title, Subject = WebSubject.GetByValue(6), Course = WebCourse.GetByValue(4), Language = WebLanguage.GetByValue("es"), Text1 = text };
        }

        private const string LongText = "<p>Las <b>mitocondrias</b> producen la energía de la célula mediante la respiración celular; tienen doble membrana y su propio ADN circular.</p>";

        private static WebDocument[] Search(string text)
        {
            var sync = new WebSync();
            // Search hits arrive in UserState of the completion arguments, and a non-null Error
            // fails the test.
            AsyncCompletedEventArgs<WebDocument[]> found = Wait<AsyncCompletedEventArgs<WebDocument[]>>(done => { sync.SearchCompleted += (s, e) => done(e); sync.Search(text); });
            Assert.Null(found.Error);
            return found.UserState;
        }

        private static UploadDocumentCompletedEventArgs Upload(Document doc)
        {
            var queue = new UploadQueue();
            // Each call uses a new queue. Rejections come back in the completion's Error as an
            // UploadDocumentException.
            return Wait<UploadDocumentCompletedEventArgs>(done => { queue.UploadCompleted += (s, e) => done(e); queue.UploadDocument(doc); });
        }

        [Fact]
        public void SearchFindsTheMatchingDocumentsAndOneDownloadsIntoADocument()
        {
            // Every word must match, in any case: leyes FUERZA finds one document, and leyes
            // ortografía finds none.
            WebDocument found = Assert.Single(Search("leyes FUERZA"));
            Assert.Equal("Leyes de Newton", found.Title);
            Assert.Empty(Search("leyes ortografía"));

            var sync = new WebSync();
            // Download turns the search hit into a Document with its subject and text, and the
            // text is also stored as OriginalText metadata.
            AsyncCompletedEventArgs<Document> loaded = Wait<AsyncCompletedEventArgs<Document>>(done => { sync.DownloadCompleted += (s, e) => done(e); sync.Download(found); });

            Assert.Null(loaded.Error);
            Assert.Equal("Leyes de Newton", loaded.UserState.Title);
            Assert.Equal(7, loaded.UserState.Subject.Value);
            Assert.Contains("Inercia", loaded.UserState.Text1);
            Assert.Contains("Inercia", loaded.UserState.GetMetaData("OriginalText"));
        }

        [Fact]
        public void AnUploadIsStoredAndASecondOneOfTheSameTitleUpdatesIt()
        {
            UploadDocumentCompletedEventArgs sent = Upload(Sheet("Mitocondrias", LongText));

            Assert.Null(sent.Error);
            Assert.StartsWith("http://www.library.example/", sent.DocumentUrl);
            Assert.Equal("Mitocondrias", Assert.Single(Search("mitocondrias")).Title);

            // Uploading again with the same title returns a DocumentUpdated error whose Metadata
            // is the first upload's URL. The added paragraph then becomes searchable.
            var updated = (UploadDocumentException)Upload(Sheet("Mitocondrias", LongText + "<p>Se heredan de la madre.</p>")).Error;
            Assert.Equal(ErrorType.DocumentUpdated, updated.ErrorType);
            Assert.Equal(sent.DocumentUrl, updated.Metadata);
            Assert.Single(Search("heredan"));
        }

        [Fact]
        public void RejectedUploadsComeBackWithTheirReason()
        {
            Document untitled = Sheet("", "<p>Los ribosomas sintetizan proteínas a partir del ARN mensajero leído codón a codón, en el citoplasma o en el retículo.</p>");
            // An empty title is rejected as EmptyField naming the field titulo. Once the title is
            // set, the same document goes through.
            var empty = (UploadDocumentException)Upload(untitled).Error;
            Assert.Equal(ErrorType.EmptyField, empty.ErrorType);
            Assert.Equal("titulo", empty.Metadata);
            untitled.Title = "Ribosomas";
            Assert.Null(Upload(untitled).Error);

            // Text matching a document already stored is rejected as DuplicatedDocument, with that
            // document's title as Metadata and its URL.
            var copy = (UploadDocumentException)Upload(Sheet("Mis leyes", "<p>Las tres leyes. Inercia: un cuerpo sigue en reposo o con movimiento rectilíneo uniforme si la fuerza neta es nula. Dinámica: F = m·a, la fuerza es la masa por la aceleración. Acción y reacción: a toda fuerza se opone otra igual y de sentido contrario.</p>")).Error;
            Assert.Equal(ErrorType.DuplicatedDocument, copy.ErrorType);
            Assert.Equal("Leyes de Newton", copy.Metadata);
            Assert.Equal("http://www.library.example/ver.php?id=2", copy.Url);

            Assert.Equal(ErrorType.TooShortText, ((UploadDocumentException)Upload(Sheet("Corto", "<p>Poco texto.</p>")).Error).ErrorType);

            // With the queue cleared, a document without a subject is rejected with Metadata
            // materia and is not left pending.
            UploadQueue.Clear();
            Document noSubject = Sheet("Sin materia", LongText);
            noSubject.Subject = null;
            var local = (UploadDocumentException)Upload(noSubject).Error;
            Assert.Equal("materia", local.Metadata);
            Assert.False(UploadQueue.PendingDocuments);
        }

        [Fact]
        public void AnUploadThatCannotReachTheServerIsQueuedAndSentAtTheNextStart()
        {
            UploadQueue.Clear();
            IWebProxy server = WebRequest.DefaultWebProxy;
            // The default proxy points where nothing listens, so the upload fails with a
            // WebException. The fixture's proxy is restored in finally.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1/");
            try
            {
                Assert.IsType<WebException>(Upload(Sheet("Cloroplastos", "<p>Los <i>cloroplastos</i> captan la luz del sol con la clorofila y fabrican glucosa a partir de agua y dióxido de carbono en la fotosíntesis.</p>")).Error);
            }
            finally
            {
                WebRequest.DefaultWebProxy = server;
            }
            // The failed upload stays pending. SendPending returns before the sending is done, so
            // the test polls for up to ten seconds until nothing is pending.
            Assert.True(UploadQueue.PendingDocuments);

            new UploadQueue().SendPending();

            for (int i = 0; i < 100 && UploadQueue.PendingDocuments; i++)
                Thread.Sleep(100);
            Assert.False(UploadQueue.PendingDocuments);
            Assert.Equal("Cloroplastos", Assert.Single(Search("cloroplastos")).Title);
        }

        private static UpdateCheckCompletedEventArgs CheckUpdate()
        {
            var manager = new UpdateManager();
            return Wait<UpdateCheckCompletedEventArgs>(done => { manager.UpdateCheckCompleted += (s, e) => done(e); manager.CheckUpdateAsync("http://www.cydaro.example/version_cydaro.xml"); });
        }

        [Fact]
        public void TheUpdateCheckTellsUpToDateAndNewVersionFromTheManifest()
        {
            // With no settings file written, the check reports the current version as up to date.
            Assert.Equal(UpdateCheckResult.CurrentVersionIsUpdated, CheckUpdate().ResultType);

            string settings = Path.Combine(_server.DataFolder, "settings.xml");
            Directory.CreateDirectory(_server.DataFolder);
            try
            {
                // A settings file with a higher version and a minimum makes the check report a new
                // version. The installer URL is built from that version number.
                File.WriteAllText(settings, "<settings><version>6.1.0.0</version><minimumVersion>6.0.0.0</minimumVersion><versionName>6.1</versionName></settings>");
                UpdateCheckCompletedEventArgs newer = CheckUpdate();
                Assert.Equal(UpdateCheckResult.NewVersionAvailable, newer.ResultType);
                Assert.Equal("6.1", newer.Information.VersionName);
                Assert.Equal("6.0.0.0", newer.Information.MinimumVersion);
                Assert.Equal("http://www.cydaro.example/descargas/cydaro_setup_6.1.0.0.exe", newer.Information.DownloadUrl);

                // A manifest without its minimum version is an error of the check, not of the dialog.
                File.WriteAllText(settings, "<settings><version>6.1.0.0</version><versionName>6.1</versionName></settings>");
                Assert.Equal(UpdateCheckResult.Error, CheckUpdate().ResultType);
            }
            finally
            {
                File.Delete(settings);
            }
        }
    
        /// <summary>Ids of the processes whose command line names a downloaded update (&lt;temp&gt;/&lt;product&gt;_setup&lt;n&gt;.exe).</summary>
        private static int[] InstallerProcesses()
        {
            var ids = new List<int>();
            // Reads /proc, where each numeric folder is a process whose cmdline holds its
            // arguments separated by NUL characters. The pattern therefore needs the temp path
            // right after a NUL, that is, at the start of an argument. Folders that cannot be read
            // raise IOException and are skipped.
            foreach (string folder in Directory.GetDirectories("/proc"))
            {
                int id;
                try
                {
                    if (int.TryParse(Path.GetFileName(folder), out id) && Regex.IsMatch(File.ReadAllText(Path.Combine(folder, "cmdline")), "\0" + Path.GetTempPath() + "[^/]*_setup[0-9]+\\.exe"))
                        ids.Add(id);
                }
                catch (IOException)
                {
                }
            }
            return ids.ToArray();
        }

        [Fact]
        public void AnAcceptedUpdateIsDownloadedAndItsInstallerStarted()
        {
            string settings = Path.Combine(_server.DataFolder, "settings.xml");
            Directory.CreateDirectory(_server.DataFolder);
            File.WriteAllText(settings, "<settings><version>6.1.0.0</version><minimumVersion>6.0.0.0</minimumVersion><versionName>6.1</versionName></settings>");
            // Installers already running are recorded, so only one started by this test counts.
            int[] before = InstallerProcesses();
            string error = null;
            // A download or start that fails shows the error dialog: its text is kept and the dialog closed.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (System.Windows.Forms.Form dialog in System.Windows.Forms.Application.OpenForms)
                    if (dialog.Visible && dialog.Modal)
                    {
                        error = dialog.Text;
                        dialog.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
            };
            try
            {
                timer.Start();
                UpdateInformation information = CheckUpdate().Information;
                // DoUpdate is private, so it is invoked by reflection on a new manager with the
                // checked information and true.
                typeof(UpdateManager).GetMethod("DoUpdate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                     .Invoke(new UpdateManager(), new object[] { information, true });
                int[] started = new int[0];
                // Polls for up to 30 seconds, pumping messages so the timer can close any error
                // dialog. It stops once an error is caught or a new installer process appears.
                for (int i = 0; i < 300 && error == null && started.Length == 0; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(100);
                    started = InstallerProcesses().Except(before).ToArray();
                }
                Assert.Null(error);
                // Exactly one new installer is expected. WaitForExit returning false after a
                // second shows it is still running, and it is then killed.
                using (Process installer = Process.GetProcessById(Assert.Single(started)))
                {
                    // The installer stand-in runs until its window is closed.
                    Assert.False(installer.WaitForExit(1000));
                    installer.Kill();
                }
            }
            finally
            {
                timer.Dispose();
                File.Delete(settings);
            }
        }

        /// <summary>Where QualityTest keeps the downloaded rules.</summary>
        internal static readonly string QualityTestPath =
            Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.CommonAppDataPath), "quality_test.xml");

        [Fact]
        public void OldQualityRulesAreReplacedByTheDownloadedOnes()
        {
            // Any earlier rules file is removed first, so the file appearing marks this download.
            File.Delete(QualityTestPath);
            try
            {
                QualityTest.UpdateTestAsync();

                DateTime end = DateTime.Now.AddSeconds(30);
                // Waits up to 30 seconds for the file to appear, then another 200 ms before
                // reading it.
                while (!File.Exists(QualityTestPath) && DateTime.Now < end)
                    Thread.Sleep(50);
                Thread.Sleep(200);
                // The downloaded rules carry today's date as their version.
                Assert.Equal(DateTime.Today, new QualityTest().Version);
            }
            finally
            {
                File.Delete(QualityTestPath);
            }
        }
    }
}
