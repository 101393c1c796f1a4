/*
 * xUnit tests that drive the program's Windows Forms dialogs in process: each builds a dialog,
 * often beside a shown host form with a DocumentWorkspace holding one Spanish document, sets named
 * controls, raises protected On… methods by reflection and pumps the message loop until background
 * work is done. File dialogs and message boxes are answered by timers polling
 * Application.OpenForms, and each timer is armed before the click that opens its box. Tests that
 * change Properties.Settings.Default reset it in finally blocks. DialogWebTests shares a
 * ServerFixture through the Server collection for the dialogs whose jobs go through that server.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Chuletas.UI;
using Xunit;

namespace Chuletas.Tests
{
    /// <summary>The dialogs open with their controls and texts, and each one does its job.</summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, since xUnit builds the class anew for each test; the GUID's N
        /// format gives 32 hex digits with no hyphens. Dispose deletes the folder with everything
        /// the test wrote there.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "chuletas-dialogs-" + Guid.NewGuid().ToString("N"));

        public DialogTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Theory data with one single-argument case per name. Each name must match a case in
        /// Create, because any name it doesn't know falls through to a SynonymReplace dialog.
        /// </summary>
        public static IEnumerable<object[]> Dialogs()
        {
            foreach (string name in new[] { "About", "PrintWarning", "TemplateEditor", "Settings", "Welcome", "Translator", "ErrorReport",
                                            "Table", "Chart", "TextCompression", "Summarizer", "SynonymReplace" })
                yield return new object[] { name };
        }

        /// <summary>A window holding a workspace with one document, as the main window has it.</summary>
        internal static DocumentWorkspace Workspace(Form host, string html)
        {
            var workspace = new DocumentWorkspace { Dock = DockStyle.Fill };
            host.Controls.Add(workspace);
            host.Show();
            // The document is Spanish, marked as saved, and holds the given HTML in Text1; the
            // tests read it back through CurrentDocument and CurrentEditor.BodyHTML.
            workspace.AddDocument(new Document { Text1 = html, Language = Web.WebLanguage.GetByValue("es"), IsSaved = true });
            return workspace;
        }

        private static Form Create(string name, Form host)
        {
            // Dialogs that need no document are returned from this first switch, so only the five
            // document dialogs below add a workspace to the host; the error report is loaded with
            // an ErrorInfo wrapping a test InvalidOperationException.
            switch (name)
            {
                case "About": return new About();
                case "PrintWarning": return new PrintWarning();
                case "TemplateEditor": return new TemplateEditor();
                case "Settings": return new Settings();
                case "Welcome": return new Welcome();
                case "Translator": return new Translator();
                case "ErrorReport":
                    var report = new ErrorHandling.ErrorReport();
                    report.Load(new ErrorHandling.ErrorInfo(new InvalidOperationException("Prueba"), false));
                    return report;
            }
            DocumentWorkspace workspace = Workspace(host, "<p>La casa es grande y la puerta es azul.</p>");
            switch (name)
            {
                case "Table": return new Table(workspace);
                case "Chart": return new Chart(workspace);
                case "TextCompression": return new TextCompression(workspace);
                case "Summarizer": return new Summarizer(workspace);
                default: return new SynonymReplace(workspace);
            }
        }

        [Theory]
        [MemberData(nameof(Dialogs))]
        public void DialogShowsEveryControlWithItsText(string name)
        {
            // The host is disposed after the dialog, since using blocks end in reverse order; for
            // the dialogs from Create's first switch it stays empty.
            using (var host = new Form())
            using (Form form = Create(name, host))
            {
                form.Show();
                // Processes the messages queued by Show, such as layout and painting, before the
                // caption and controls are checked.
                Application.DoEvents();
                Assert.False(string.IsNullOrEmpty(form.Text));
                CheckControls(form);
            }
        }

        /// <summary>Every shown control lies inside its parent; named labels, buttons and check boxes have a text.</summary>
        private static void CheckControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                // A hidden control is skipped together with all its children, because the
                // recursion below is never reached for it.
                if (!control.Visible)
                    continue;
                // Bounds are in the parent's client coordinates: in a 300×200 client area a
                // control at x 250 with width 100 ends at 350 and fails, and the message names the
                // control, its bounds and the parent.
                Assert.True(parent.ClientRectangle.Contains(control.Bounds), control.Name + " " + control.Bounds + " outside " + parent.Name);
                // ButtonBase covers buttons, check boxes and radio buttons; unnamed controls are
                // exempt, and a KryptonColorButton passes even with no text.
                if ((control is Label || control is ButtonBase) && control.Name.Length > 0)
                    Assert.False(string.IsNullOrEmpty(control.Text) && !(control is ComponentFactory.Krypton.Toolkit.KryptonColorButton), control.Name + " has no text");
                CheckControls(control);
            }
        }

        [Fact]
        public void TemplateEditorSavesTheTemplateMarkedOnItsImage()
        {
            // A blank 200×100 PNG; the editor is expected to take the template's name, fondo, from
            // the file name without its extension.
            string image = Path.Combine(_folder, "fondo.png");
            using (var bitmap = new Bitmap(200, 100))
                bitmap.Save(image, ImageFormat.Png);
            string saved = Path.Combine(_folder, "plantilla.xml");

            using (var editor = new TemplateEditor())
            {
                editor.Show();
                var picture = Find<PictureBox>(editor, "templateImage");
                // Armed before the click, because PerformClick opens the file dialog modally and
                // only returns once the timer has answered it from inside the dialog's message
                // loop.
                AnswerFileDialog(image);
                Find<Button>(editor, "bOpenImage").PerformClick();
                Pump(() => picture.Image != null);
                Assert.Equal("fondo", Find<TextBox>(editor, "templateName").Text);

                // The text area is dragged over the picture, from a quarter to three quarters of it.
                int w = picture.Width, h = picture.Height;
                // The protected mouse handlers are called directly, without Windows messages; for
                // a 400×200 picture this drags from (100, 50) to (300, 150).
                Raise(picture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, w / 4, h / 4, 0));
                Raise(picture, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, w * 3 / 4, h * 3 / 4, 0));
                Raise(picture, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, w * 3 / 4, h * 3 / 4, 0));
                var save = Find<Button>(editor, "bSave");
                // Save must be enabled once an image is loaded and an area marked; the second file
                // dialog answer is armed for the Save dialog its click opens.
                Assert.True(save.Enabled);
                AnswerFileDialog(saved);
                save.PerformClick();
            }

            var template = Template.Load(saved);
            template.LoadComponents();
            Assert.Equal("fondo", template.Name);
            Assert.Equal(new Size(200, 100), template.ImageSize);
            // The stored image must be the PNG file's exact bytes, Base64-encoded, not a
            // re-encoding of the bitmap.
            Assert.Equal(File.ReadAllBytes(image), Convert.FromBase64String(template.Image));
            // A quarter of the way across gives a left edge near 25 and the drag spans half the
            // height, near 50, as the template stores them; the ranges leave room for the integer
            // division of w and h.
            Assert.InRange(template.TextArea.X, 24.5f, 25.5f);
            Assert.InRange(template.TextArea.Height, 49f, 51f);
        }

        [Fact]
        public void TableInsertsATableOfThePickedSizeWithItsTitleAndHeader()
        {
            using (var host = new Form())
            {
                DocumentWorkspace workspace = Workspace(host, "<p>Notas</p>");
                using (var table = new Table(workspace))
                {
                    table.Show();
                    var grid = Find<TableSize>(table, "tableSize");
                    // The mouse over the third column of the second row, then a click.
                    Raise(grid, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, grid.Width * 5 / 20, grid.Height * 3 / 20, 0));
                    // The move before it lands at 5/20 of the width and 3/20 of the height, e.g.
                    // (50, 30) on a 200×200 grid, and the click fixes that size; the label reads
                    // columns by rows.
                    Raise(grid, "OnClick", EventArgs.Empty);
                    Assert.Equal("3x2", Find<Label>(table, "labelTableSize").Text);
                    Find<TextBox>(table, "tableTitle").Text = "Horario";
                    // Accept inserts the table into the current document after its existing
                    // paragraph, as the StartsWith check shows.
                    Find<Button>(table, "bAccept").PerformClick();
                }
                string html = workspace.CurrentEditor.BodyHTML;
                Assert.StartsWith("<p>Notas</p><table", html);
                Assert.Contains("<caption>Horario</caption>", html);
                // Two rows of three: the first holds the header cells (th), the second the data
                // cells (td); the space after each tag name matches cells with attributes.
                Assert.Equal(2, Regex.Matches(html, "<tr>").Count);
                Assert.Equal(3, Regex.Matches(html, "<th ").Count);
                Assert.Equal(3, Regex.Matches(html, "<td ").Count);
                Assert.Contains("border: 1px solid Black", html);
            }
        }

        [Fact]
        public void TextCompressionCompressesTheDocumentAtTheChosenLevel()
        {
            // The compressor reads its dictionaries beside the program; the outer using keeps this
            // copy until the host and dialog are gone.
            using (new SmsDictionaries())
            using (var host = new Form())
            {
                const string text = "<p>Mañana por la mañana quedamos porque tenemos que estudiar para el examen.</p>";
                DocumentWorkspace workspace = Workspace(host, text);
                using (var dialog = new TextCompression(workspace))
                {
                    dialog.Show();
                    var size = Find<Label>(dialog, "compressedSize");
                    // Waits for the size label to show a letter count, the sign that the dialog's
                    // first compression has run.
                    Pump(() => size.Text.Contains("letras"));
                    // Setting Value raises ValueChanged at once, so the level name is already
                    // updated when it is checked.
                    Find<TrackBar>(dialog, "compressionLevel").Value = 3;
                    Assert.Equal("Alta", Find<Label>(dialog, "levelName").Text);
                    Find<Button>(dialog, "bAccept").PerformClick();
                    // Accept hands the work to the background and the dialog closes and disposes
                    // itself when done, only then is the document checked.
                    Pump(() => dialog.IsDisposed);
                }
                Document doc = workspace.CurrentDocument;
                // The HTML as it was before compression is kept in the document's metadata under
                // HtmlBeforeCompression.
                Assert.Equal(text, doc.GetMetaData("HtmlBeforeCompression"));
                // Accepted at once, the level shown is the one applied.
                Assert.Equal("<p>mñn x la mñn kedamos xq tenemos q estudiar pa el examen.</p>", doc.Text1);
                Assert.Equal(doc.Text1, workspace.CurrentEditor.BodyHTML);
            }
        }

        [Fact]
        public void AJobStartedAsTheLastOneEndsKeepsItsWorker()
        {
            using (var form = new BaseForm())
            using (var release = new System.Threading.ManualResetEvent(false))
            {
                form.Show();
                bool started = false, ended = false;
                // Uno does nothing; its completion callback starts Dos while Uno is still
                // finishing, and Dos's work blocks on release so it is still running when Tres is
                // tried.
                form.DoBackgroundOperation("Uno", delegate { }, delegate
                {
                    form.DoBackgroundOperation("Dos", delegate { release.WaitOne(); }, delegate { ended = true; });
                    started = true;
                });
                // started turns true only after Dos has been started from within Uno's completion.
                Pump(() => started);
                try
                {
                    // The second job still runs, so a third can't start beside it.
                    Assert.Throws<InvalidOperationException>(() => form.DoBackgroundOperation("Tres", delegate { }, delegate { }));
                }
                finally
                {
                    // Set in finally so Dos's worker is freed even when the assertion fails;
                    // otherwise it would wait forever.
                    release.Set();
                }
                // Dos's completion callback must still run, showing its worker survived Uno's end.
                Pump(() => ended);
            }
        }

        [Fact]
        public void ARunCancelledByTheNextOneNeverDoesTheNextOnesWork()
        {
            using (var operation = new BackgroundOperation<string, string>())
            {
                // DoWork runs on worker threads, hence a concurrent queue for the arguments seen.
                var arguments = new System.Collections.Concurrent.ConcurrentQueue<string>();
                int done = 0;
                operation.DoWork += (sender, e) => arguments.Enqueue(e.Argument);
                operation.OperationCompleted += delegate { done++; };
                operation.Run("primera");
                operation.Run("segunda");
                // Both runs, the cancelled one included, must raise OperationCompleted, or this
                // wait times out.
                Pump(() => done == 2);
                // segunda must be processed exactly once: the cancelled first run may or may not
                // reach primera, but must never pick up the second run's argument.
                Assert.Equal(1, arguments.Count(argument => argument == "segunda"));
            }
        }

        [Fact]
        public void SummarizerKeepsTheChosenShareOfTheTextAndTheKeywords()
        {
            using (var host = new Form())
            {
                // Six sentences, four about the cell and two unrelated (the weather, a meal at the
                // grandparents'), so a half-length summary keyed on célula is expected to leave
                // out the grandparents sentence.
                const string text = "<p>La célula es la unidad básica de la vida. Todos los seres vivos están formados por células. " +
                                    "El tiempo de hoy es soleado y agradable. La célula tiene una membrana que la separa del medio. " +
                                    "Ayer comimos en casa de mis abuelos. El núcleo de la célula guarda el material genético.</p>";
                DocumentWorkspace workspace = Workspace(host, text);
                using (var dialog = new Summarizer(workspace))
                {
                    dialog.Show();
                    var accept = Find<Button>(dialog, "bAccept");
                    Find<TextBox>(dialog, "keywords").Text = "célula";
                    Find<TrackBar>(dialog, "percentage").Value = 50;
                    // Accept is disabled while the summary is made.
                    Pump(() => !accept.Enabled);
                    // This second wait covers the end of the summary that the keyword and
                    // percentage changes started; Accept then applies it and stores the keywords
                    // as the document's Tags.
                    Pump(() => accept.Enabled);
                    accept.PerformClick();
                }
                string summary = workspace.CurrentEditor.BodyHTML;
                Assert.Equal("célula", workspace.CurrentDocument.Tags);
                Assert.True(summary.Length < text.Length, summary);
                Assert.Contains("célula", summary);
                Assert.DoesNotContain("abuelos", summary);
            }
        }

        [Fact]
        public void SettingsAreSavedOnAccept()
        {
            // The shared default settings object; the test persists real user settings, so Reset
            // in finally restores the defaults for later tests.
            var settings = Properties.Settings.Default;
            try
            {
                using (var dialog = new Settings())
                {
                    dialog.Show();
                    var course = Find<ComboBox>(dialog, "cCourse");
                    course.SelectedItem = Web.WebCourse.Available[1];
                    Find<ComboBox>(dialog, "cLanguage").SelectedItem = Web.WebLanguage.GetByValue("en");
                    Find<CheckBox>(dialog, "cAutoUpload").Checked = false;
                    Assert.False(Find<CheckBox>(dialog, "cAnalyzeText").Enabled);
                    // The first text box inside the loginData container takes the user name.
                    dialog.Controls.Find("loginData", true)[0].Controls.OfType<TextBox>().First().Text = "ana@example.org";
                    Find<Button>(dialog, "bAccept").PerformClick();
                }
                // Reload rereads what was saved, so the checks below prove Accept stored the
                // values rather than only setting them in memory.
                settings.Reload();
                Assert.Equal(Web.WebCourse.Available[1].Value, settings.DefaultCourse);
                Assert.Equal("en", settings.DefaultLanguage);
                Assert.False(settings.UploadDocuments);
                Assert.Equal("ana@example.org", settings.WebUser);
            }
            finally
            {
                settings.Reset();
            }
        }

        [Fact]
        public void WelcomeSavesTheFirstRunChoices()
        {
            var settings = Properties.Settings.Default;
            try
            {
                // A system language with no entry leaves none chosen, and closing saves none.
                settings.DefaultLanguage = settings.ProgramLanguage = string.Empty;
                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
                // Only the current thread's culture changes; it is restored in finally so the
                // second dialog and later tests see the original one.
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ja-JP");
                try
                {
                    using (var dialog = new Welcome())
                    {
                        dialog.Show();
                        Assert.Null(StartTests.CloseAnswering(dialog, DialogResult.OK));
                    }
                }
                finally
                {
                    System.Globalization.CultureInfo.CurrentCulture = culture;
                }
                Assert.Equal(string.Empty, settings.DefaultLanguage);

                using (var dialog = new Welcome())
                {
                    dialog.Show();
                    // Chuletas6 is preselected; picking TextEditor must update the description
                    // label at once.
                    Assert.Equal(Layout.GetByType(LayoutType.Chuletas6), Find<ComboBox>(dialog, "cLayout").SelectedItem);
                    Find<ComboBox>(dialog, "cLayout").SelectedItem = Layout.GetByType(LayoutType.TextEditor);
                    Assert.Contains("editor de texto normal", Find<Label>(dialog, "labelLayoutDescription").Text);
                    Find<ComboBox>(dialog, "cLanguage").SelectedItem = Web.WebLanguage.GetByValue("ca");
                    Find<ComboBox>(dialog, "cCourse").SelectedItem = Web.WebCourse.Available[2];
                    Find<Button>(dialog, "bAccept").PerformClick();
                }
                settings.Reload();
                // The layout is stored as the enum's integer value.
                Assert.Equal((int)LayoutType.TextEditor, settings.LastLayout);
                Assert.Equal("ca", settings.DefaultLanguage);
                Assert.Equal(Web.WebCourse.Available[2].Value, settings.DefaultCourse);
            }
            finally
            {
                settings.Reset();
            }
        }

        [Fact]
        public void SynonymReplaceReplacesTheChosenSynonymsInTheDocument()
        {
            using (var host = new Form())
            {
                // casa occurs twice, so replacing the first is expected to carry the same synonym
                // to the second.
                DocumentWorkspace workspace = Workspace(host, "<p>La casa es grande y la casa es nueva.</p>");
                using (var dialog = new SynonymReplace(workspace))
                {
                    dialog.Show();
                    var preview = Find<HtmlEditor>(dialog, "previewWebBrowser");
                    Pump(() => preview.BodyHTML.Contains("casa"));
                    // Without a browser engine the preview never gets a live document: the words
                    // are found in its HTML-code mode, and the dialog's handler of the event it waits
                    // for is called.
                    preview.HtmlCodeEditor = true;
                    // Initialized is read as the private backing field of WebBrowserEx's event;
                    // handlers whose target is an HtmlEditor are left out and the rest, the
                    // dialog's among them, are called with the browser as sender.
                    var initialized = (EventHandler)typeof(WebBrowserEx).GetField("Initialized", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(preview.WebBrowser);
                    foreach (Delegate handler in initialized.GetInvocationList())
                    {
                        if (!(handler.Target is HtmlEditor))
                            handler.DynamicInvoke(preview.WebBrowser, EventArgs.Empty);
                    }

                    var list = Find<ListBox>(dialog, "synonymList");
                    // After the simulated initialization the dialog has selected the first word it
                    // offers synonyms for.
                    Assert.Equal("casa", preview.SelectedText);
                    string synonym = list.Items[0].ToString();
                    list.SelectedIndex = 0;
                    // The next words are skipped; the second "casa" takes the same synonym by itself.
                    CloseMessageBoxes();
                    // The box answerer is armed first because a box can appear while skipping; the
                    // list is disabled once no word is left, which ends the loop.
                    while (list.Enabled)
                        Find<Button>(dialog, "bSkip").PerformClick();
                    Find<Button>(dialog, "bAccept").PerformClick();
                    Assert.Equal("<p>La " + synonym + " es grande y la " + synonym + " es nueva.</p>", workspace.CurrentEditor.BodyHTML);
                }
            }
        }

        /// <summary>Answers the program's next message box.</summary>
        internal static void CloseMessageBoxes()
        {
            // A Windows Forms timer ticks on the UI thread, also inside a modal dialog's loop, so
            // it can click while ShowDialog blocks the test. It disposes itself at the first form
            // whose type is named MessageDialog and presses its accept button, so it answers one
            // box; native MessageBox windows never appear in OpenForms.
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == "MessageDialog")
                    {
                        timer.Dispose();
                        ((IButtonControl)form.AcceptButton).PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>The SMS dictionaries where the compressor reads them, next to the program.</summary>
        private sealed class SmsDictionaries : IDisposable
        {
            /// <summary>
            /// StartupPath is the folder of the process's executable, here the test runner, which
            /// can differ from the test assembly's BaseDirectory that the dictionaries are copied
            /// from.
            /// </summary>
            private readonly string _folder = Path.Combine(Application.StartupPath, "SmsDictionaries");
            private readonly bool _copied;

            public SmsDictionaries()
            {
                // When es.xml is already there nothing is copied and _copied stays false, so
                // Dispose leaves the folder alone.
                if (File.Exists(Path.Combine(_folder, "es.xml")))
                    return;
                Directory.CreateDirectory(_folder);
                foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmsDictionaries")))
                    File.Copy(file, Path.Combine(_folder, Path.GetFileName(file)));
                _copied = true;
            }

            public void Dispose()
            {
                if (_copied)
                    Directory.Delete(_folder, true);
            }
        }

        internal static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants and takes the first match; no match throws
            // IndexOutOfRangeException, and a control of another type InvalidCastException.
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>Raises an event of a control through its protected On… method.</summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            // Looks up the protected handler by name and the argument's runtime type, e.g.
            // OnMouseDown(MouseEventArgs), or OnClick(EventArgs) for EventArgs.Empty, so the
            // control's own handling and its subscribers run as for a real event.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>Runs the message loop until the condition holds (or ten seconds pass).</summary>
        internal static void Pump(Func<bool> condition)
        {
            // Polls every 20 ms; DoEvents runs queued messages, including timer ticks and work
            // posted back from background threads. The final check repeats the condition, so one
            // that turns true at the deadline still passes, and a condition that only depends on
            // time, as in the chart test, makes this a plain wait.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(condition(), "timed out");
        }

        /// <summary>Types the path into the next file dialog that opens and confirms it.</summary>
        internal static void AnswerFileDialog(string path)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Only a file dialog shown as a managed form is found in OpenForms, by a type
                    // name containing DialogForm; the timer is disposed before answering, so it
                    // answers one dialog.
                    if (!form.GetType().FullName.Contains("DialogForm"))
                        continue;
                    timer.Dispose();
                    Button confirm = null;
                    foreach (Control control in form.Controls)
                    {
                        var combo = control as ComboBox;
                        // The editable drop-down that isn't a directory combo is the file name
                        // box; the confirm button is matched by its English caption, Open or Save.
                        if (combo != null && combo.DropDownStyle == ComboBoxStyle.DropDown && !combo.GetType().Name.StartsWith("Dir"))
                            combo.Text = path;
                        if (control is Button && (control.Text == "Open" || control.Text == "Save"))
                            confirm = (Button)control;
                    }
                    confirm.PerformClick();
                    return;
                }
            };
            timer.Start();
        }
    }

    /// <summary>The dialogs whose jobs go through the stand-in server.</summary>
    [Collection("Server")]
    public class DialogWebTests
    {
        /// <summary>
        /// Injected by xUnit and shared by every class in the Server collection, whose tests don't
        /// run in parallel with each other; its DataFolder is where the server keeps bug reports.
        /// </summary>
        private readonly ServerFixture _server;

        public DialogWebTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ChartShowsTheStandInsPictureOfTheEditedDataAndInsertsItsUrl()
        {
            using (var host = new Form())
            {
                DocumentWorkspace workspace = DialogTests.Workspace(host, "<p>Notas</p>");
                using (var chart = new Chart(workspace))
                {
                    chart.Show();
                    // The values of the first row are typed into its cell editor.
                    var data = DialogTests.Find<ListViewEx>(chart, "data");
                    var editor = DialogTests.Find<TextBox>(chart, "textEditor");
                    // Opens the cell editor on column 1 of the first row; Enter sent through
                    // OnKeyPress commits the text to that sub-item.
                    data.StartEditing(editor, data.Items[0], 1);
                    editor.Text = "10,90";
                    DialogTests.Raise(editor, "OnKeyPress", new KeyPressEventArgs('\r'));
                    Assert.Equal("10,90", data.Items[0].SubItems[1].Text);
                    DialogTests.Find<ComboBox>(chart, "cChartType").SelectedIndex = 1;
                    DialogTests.Find<TextBox>(chart, "title").Text = "Notas";

                    var link = DialogTests.Find<ComponentFactory.Krypton.Toolkit.KryptonUrlLinkLabel>(chart, "chartUrl");
                    var picture = DialogTests.Find<PictureBox>(chart, "pictureBox");
                    // Waits until the URL carries the type and title and the server has returned a
                    // 250×150 picture.
                    DialogTests.Pump(() => link.Url.Contains("cht=bvg") && link.Url.Contains("chtt=Notas") && picture.Image != null && picture.Image.Size == new Size(250, 150));
                    // chd lists the series split by |: the edited first row 10,90, then the second
                    // row's values; chco gives the colours, FF8C00 being DarkOrange and 4682B4
                    // SteelBlue.
                    Assert.StartsWith("http://chart.apis.google.com/chart?cht=bvg&chs=250x150&chd=t:10,90|35,25,50,40&chco=FF8C00,4682B4", link.Url);
                    // The first series' bars are drawn in its colour.
                    var bitmap = (Bitmap)picture.Image;
                    // Scans every pixel, index i standing for x = i % width and y = i / width (on
                    // a 250-wide image i = 251 is (1, 1)), for an exact DarkOrange.
                    Assert.Contains(Enumerable.Range(0, bitmap.Width * bitmap.Height), i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb() == Color.DarkOrange.ToArgb());
                    // A bad value is reported once, and its cell stays open for correction, even when
                    // another cell is opened before the preview is drawn.
                    int messages = 0;
                    // Unlike CloseMessageBoxes, this timer keeps running and counts every box it
                    // answers until disposed.
                    var answer = new Timer { Interval = 200 };
                    answer.Tick += delegate
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageDialog");
                        if (box != null)
                        {
                            messages++;
                            ((IButtonControl)box.AcceptButton).PerformClick();
                        }
                    };
                    answer.Start();
                    data.StartEditing(editor, data.Items[1], 1);
                    editor.Text = "12,abc";
                    DialogTests.Raise(editor, "OnKeyPress", new KeyPressEventArgs('\r'));
                    data.StartEditing(editor, data.Items[0], 1);
                    DateTime end = DateTime.Now.AddSeconds(3);
                    // The condition only turns true after three seconds, so this just pumps
                    // messages long enough for any repeated box to show.
                    DialogTests.Pump(() => DateTime.Now > end);
                    answer.Dispose();
                    Assert.Equal(1, messages);
                    Assert.True(editor.Visible);
                    Assert.Equal("12,abc", editor.Text);
                    editor.Text = "12,30";
                    DialogTests.Raise(editor, "OnKeyPress", new KeyPressEventArgs('\r'));
                    // Items[1] is the second series, so the corrected row replaces the values
                    // after the |.
                    DialogTests.Pump(() => link.Url.Contains("chd=t:10,90|12,30"));
                    // A title typed just before Accept is in the inserted chart.
                    DialogTests.Find<TextBox>(chart, "title").Text = "Notas finales";
                    DialogTests.Find<Button>(chart, "bAccept").PerformClick();
                }
                string html = workspace.CurrentEditor.BodyHTML;
                Assert.Contains("chtt=Notas%20finales", html);
                Assert.Contains("<img src=\"http://chart.apis.google.com/chart?cht=bvg&amp;chs=250x150&amp;chd=t:10,90", html);
                // The alt text joins Gráfico, the chart type's name and the title; in the src
                // attribute each & of the URL is written as &amp;.
                Assert.Contains("alt=\"Gráfico Barras: Notas finales\"", html);
            }
        }

        [Fact]
        public void TranslatorTranslatesTheTextAndDetectsItsLanguage()
        {
            using (var dialog = new Translator())
            {
                dialog.Show();
                var result = DialogTests.Find<TextBox>(dialog, "resultText");
                DialogTests.Find<TextBox>(dialog, "originalText").Text = "hola mundo";
                // The server translates word by word from words.txt; the dialog's starting
                // language pair has to lead from Spanish to English for this result.
                DialogTests.Pump(() => result.Text == "hello world");
                DialogTests.Find<CheckBox>(dialog, "bDetect").Checked = true;
                Assert.False(DialogTests.Find<Panel>(dialog, "panelTranslationSettings").Visible);
                DialogTests.Find<TextBox>(dialog, "originalText").Text = "el perro de la casa es grande y no come";
                // With the server's common-word lists this ten-word text has six Spanish hits (el,
                // de, la, es, y, no) against five Catalan ones, so es wins with confidence 0.6.
                DialogTests.Pump(() => result.Text.StartsWith("Idioma detectado: es"));
            }
        }

        [Fact]
        public void WebSearchListsTheFoundDocumentsAndOpensTheDownloadedOne()
        {
            using (var host = new Form())
            using (var search = new WebSearch { Dock = DockStyle.Fill })
            {
                host.Controls.Add(search);
                host.Show();
                Document opened = null;
                search.OpenDocument += (sender, e) => opened = e.Data;
                var text = DialogTests.Find<TextBox>(search, "searchText");
                text.Text = "derivadas";
                // Enter in the search box starts the search; results appear in resultPanel as
                // controls named WebSearchResult.
                DialogTests.Raise(text, "OnKeyPress", new KeyPressEventArgs('\r'));
                Control panel = DialogTests.Find<Control>(search, "resultPanel");
                DialogTests.Pump(() => panel.Controls.Find("WebSearchResult", true).Length > 0);
                Control result = Assert.Single(panel.Controls.Find("WebSearchResult", true));
                Assert.Equal("Tabla de derivadas", DialogTests.Find<Label>(result, "titleLabel").Text);

                // Clicking the download label fetches the document and raises OpenDocument, which
                // hands it over in e.Data.
                DialogTests.Raise(DialogTests.Find<Label>(result, "download"), "OnClick", EventArgs.Empty);
                DialogTests.Pump(() => opened != null);
                Assert.Equal("Tabla de derivadas", opened.Title);
                Assert.Contains("Derivadas inmediatas", opened.Text1);
            }
        }

        [Fact]
        public void AnUnhandledExceptionShowsTheErrorReportWhichSendsTheReport()
        {
            ErrorHandling.ErrorHandler.Start("http://bugs.cheatsheets.example/bugs.php");
            string shown = null;
            // Waits for the ErrorReport window, records its description and presses Continue,
            // which is expected to send the report.
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is ErrorHandling.ErrorReport)
                    {
                        timer.Dispose();
                        shown = DialogTests.Find<Label>(form, "lblDescription").Text;
                        DialogTests.Find<Button>(form, "bContinue").PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            // OnThreadException runs the ThreadException handling synchronously, so when the
            // handler shows the report modally the timer answers it before this call returns.
            Application.OnThreadException(new InvalidOperationException("Fallo de prueba"));

            Assert.Equal("Fallo de prueba", shown);
            // The server stores each report as bugs/<errorID>-<n>.html in its data folder;
            // Assert.Single expects exactly one, so no other test in the collection may leave a
            // report there.
            string report = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(_server.DataFolder, "bugs"))));
            Assert.Contains("InvalidOperationException", report);
        }
    }
}
