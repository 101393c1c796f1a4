/*
 * Drives the main window in-process through its user interface. Each test saves temporary .cht
 * documents, opens them in Main, then clicks ribbon buttons, sends keys and drag events, and
 * asserts on the editor, the window and screen pixels. The helpers find controls by their visible
 * text, answer message boxes from a timer while a form closes, and pump the message loop with
 * Application.DoEvents so changes land before the asserts. The tests also change user settings and
 * the UI culture, and the language test puts them back afterwards.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using Chuletas.UI;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using Xunit;

namespace Chuletas.Tests
{
    /// <summary>The program's start: the main window on a file of the command line, and its close.</summary>
    [Collection("Server")]
    public class StartTests
    {
        /// <summary>The server answers the quality-rules request the window makes once shown.</summary>
        public StartTests(ServerFixture server)
        {
        }

        /// <summary>
        /// Joins the control's text with that of every descendant, depth first, with spaces between
        /// them. This lets a dialog's wording be checked wherever it appears inside it.
        /// </summary>
        private static string AllText(Control control)
        {
            return control.Text + " " + string.Join(" ", control.Controls.Cast<Control>().Select(AllText));
        }

        /// <summary>Closes the form answering the message boxes in turn with answers; returns the first one's text (null when none showed).</summary>
        internal static string CloseAnswering(Form form, params DialogResult[] answers)
        {
            string text = null;
            int answered = 0;
            // A Windows Forms timer ticks through the UI thread's message loop, which keeps
            // running inside a modal box. That is how it can find and answer each box that Close
            // opens.
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // Any visible open form other than the one being closed is taken as the current
                // message box.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (box == null)
                    return;
                if (answered == 0)
                    text = AllText(box);
                // Setting DialogResult closes the modal box with that answer, and the counter
                // moves on. With Yes then OK, the first box gets Yes and the next one gets OK.
                box.DialogResult = answers[answered++];
                if (answered == answers.Length)
                    timer.Stop();
            };
            timer.Start();
            // Close does not return while its boxes are showing, so the timer's answers are what
            // let it return.
            form.Close();
            timer.Dispose();
            return text;
        }

        /// <summary>Clicks the ribbon button that shows the text, as a user does (a disabled button ignores it).</summary>
        private static void Click(Form main, string text)
        {
            // Only visible buttons count, so a hidden button with the same text elsewhere in the
            // ribbon is passed over.
            EditorTests.AllControls(main).OfType<Button>().First(b => b.Text == text && b.Visible).PerformClick();
            // Lets the messages queued by the click run before the caller asserts.
            Application.DoEvents();
        }

        /// <summary>A new main window on the files, the first one given on its command line.</summary>
        private static Main OpenMain(params string[] texts)
        {
            // A run after the last one this month: no welcome dialog, no welcome document, no update check.
            Properties.Settings.Default.LastExecution = DateTime.Now;
            Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
            // Each text becomes a Spanish document saved under a unique temporary name. Its title
            // is the text and its body is one paragraph of it.
            string[] paths = texts.Select(text =>
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cht");
                new Document { Title = text, Text1 = "<p>" + text + "</p>", Language = Web.WebLanguage.GetByValue("es") }.Save(path, DocumentFormat.Cht);
                return path;
            }).ToArray();
            // The first path goes to the constructor as a command-line file would, and the rest
            // are loaded after the window shows. All the files are deleted once opened.
            var main = new Main(paths[0]) { Size = new Size(1400, 850) };
            main.Show();
            Application.DoEvents();
            foreach (string path in paths.Skip(1))
                main.LoadFile(path);
            foreach (string path in paths)
                File.Delete(path);
            return main;
        }

        [Fact]
        public void TheSpellCheckButtonSwitchesSpellCheckingOnAndOff()
        {
            using (Main main = OpenMain("manzana roja y pera verde"))
            {
                // Turning spell checking on disables text formatting, seen on the bold button
                // labelled N. Turning it off enables formatting again.
                Click(main, "Ortografía");
                Assert.True(main.CurrentEditor.SpellChecker);
                Assert.False(EditorTests.AllControls(main).OfType<Button>().First(b => b.Text == "N").Enabled);

                Click(main, "Ortografía");
                Assert.False(main.CurrentEditor.SpellChecker);
                Assert.True(main.CurrentEditor.CanFormatText);
                Assert.True(EditorTests.AllControls(main).OfType<Button>().First(b => b.Text == "N").Enabled);
                // The ribbon's toggle button is a private field, so it is read by reflection to
                // check that it follows the editor's state.
                var button = (KryptonRibbonGroupButton)typeof(Main).GetField("bSpellChecker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                Assert.False(button.Checked);
            }
        }

        /// <summary>Presses the keys where the focus is, as the window's key processing gets them.</summary>
        private static void PressKeys(Control focused, Keys keys)
        {
            // ProcessCmdKey is protected, so it is invoked by reflection with an empty Message and
            // the key combination. The shortcut handling of the control and its parents then runs
            // as for a real key press.
            var message = new Message();
            typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(focused, new object[] { message, keys });
        }

        [Fact]
        public void CtrlESelectsTheWholeCodeOnlyWhileTheFocusIsInTheEditor()
        {
            using (Main main = OpenMain("manzana roja"))
            {
                // The HTML view shows the editor's code text box. The Información tab then shows
                // the title box, so the focus can be put outside the editor.
                Click(main, "HTML");
                TextBox code = EditorTests.AllControls(main.CurrentEditor).OfType<TextBox>().First(box => box.Visible);
                Click(main, "Información");
                TextBox title = EditorTests.AllControls(main).OfType<TextBox>().First(box => box.Text == "manzana roja");
                title.Focus();
                PressKeys(title, Keys.Control | Keys.E);
                // With the focus on the title, Ctrl+E selects nothing in the code box.
                Assert.Equal(0, code.SelectionLength);

                code.Focus();
                // Clearing the selection first proves that Ctrl+E itself selected all of the code.
                code.Select(0, 0);
                PressKeys(code, Keys.Control | Keys.E);
                Assert.Equal(code.Text, code.SelectedText);
            }
        }

        [Fact]
        public void ADroppedDocumentOpensInANewTabAndADroppedImageOrTextIsInserted()
        {
            using (Main main = OpenMain("manzana roja"))
            {
                // The document and a 4×4 PNG get unique temporary names, and the finally block
                // removes both whatever the asserts do.
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cht"), image = Path.ChangeExtension(path, ".png");
                new Document { Title = "Peras", Text1 = "<p>peras</p>" }.Save(path, DocumentFormat.Cht);
                using (var bitmap = new Bitmap(4, 4))
                    bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
                try
                {
                    // Each drop is raised as a Copy drag event at point 0,0, with Copy as both the
                    // allowed and the chosen effect.
                    Action<DataObject> drop = data => DialogTests.Raise(main, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                    drop(new DataObject(DataFormats.FileDrop, new[] { path }));
                    Assert.Equal("Peras", main.CurrentDocument.Title);
                    // A dropped .cht file opens as a second document and becomes the current one.
                    // A dropped image or text goes into the current editor's body instead.
                    Assert.Equal(2, main.Documents.Length);

                    drop(new DataObject(DataFormats.FileDrop, new[] { image }));
                    Assert.Contains("<img", main.CurrentEditor.BodyHTML);
                    drop(new DataObject(DataFormats.UnicodeText, "ciruelas"));
                    Assert.Contains("ciruelas", main.CurrentEditor.BodyHTML);
                }
                finally
                {
                    File.Delete(path);
                    File.Delete(image);
                }
            }
        }

        /// <summary>The colour the screen shows at a point, once the window has painted.</summary>
        private static Color ScreenPixel(Point point)
        {
            // Ten rounds of DoEvents with 20 ms pauses give the window about 200 ms to paint
            // before the screen is copied.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // A 9×9 area is copied starting at the point, and its pixel 4,4 is read. The sampled
            // pixel is therefore four pixels right of and below the given point.
            using (var area = new Bitmap(9, 9))
            {
                using (Graphics graphics = Graphics.FromImage(area))
                    graphics.CopyFromScreen(point, Point.Empty, area.Size);
                return area.GetPixel(4, 4);
            }
        }

        [Fact]
        public void EveryArrangementOfTheOpenDocumentsShowsTheCurrentOne()
        {
            using (Main main = OpenMain("Frutas", "Verduras"))
            {
                DocumentEditor current = main.CurrentEditor;
                // The layout menu belongs to a private ribbon button, and its item strip to a
                // private field of the Krypton menu, so both are reached by reflection.
                Click(main, "Opciones");
                var menu = ((KryptonRibbonGroupButton)typeof(Main).GetField("bDesktopLayout", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main)).KryptonContextMenu;
                // Tabs comes twice so the last round returns to the tabbed layout after the
                // others. Only in that layout are tabs clicked.
                foreach (string arrangement in new[] { "Por columnas", "Por pestañas", "Cuadrícula", "Por filas", "Redistribuir espacio", "Por pestañas" })
                {
                    Click(main, "Documentos\nabiertos");
                    var strip = (ContextMenuStrip)typeof(KryptonContextMenu).GetField("_strip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
                    strip.Items.OfType<ToolStripMenuItem>().First(item => item.Text == arrangement).PerformClick();
                    // The strip is closed before the screen is sampled, so the menu is off the
                    // screen.
                    strip.Close();

                    Assert.Same(current, main.CurrentEditor);
                    var workspace = (DocumentWorkspace)typeof(Main).GetField("_documentWorkspace", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                    var kryptonWorkspace = (KryptonDocumentWorkspace)workspace.Workspace;
                    // The screen shows the editor in the middle of its page, not the workspace's background behind it.
                    Action<DocumentEditor> assertShown = editor =>
                    {
                        KryptonPage page = kryptonWorkspace.GetPageByTag(editor);
                        // The pixel at the page's centre must match the back colour of the
                        // editor's first child control, compared as ARGB integers.
                        Assert.Equal(editor.Controls[0].BackColor.ToArgb(), ScreenPixel(page.PointToScreen(new Point(page.Width / 2, page.Height / 2))).ToArgb());
                    };
                    assertShown(current);
                    if (arrangement != "Por pestañas")
                        continue;
                    // Clicking the other document's tab shows that document, and clicking back the first one.
                    DocumentEditor other = workspace.GetEditorForDocument(workspace.Documents.First(document => document != current.Document));
                    // Click finds each tab by its page's text, like any other button.
                    Click(main, kryptonWorkspace.GetPageByTag(other).Text);
                    assertShown(other);
                    Click(main, kryptonWorkspace.GetPageByTag(current).Text);
                    assertShown(current);
                }
            }
        }

        [Fact]
        public void TheInterfaceLanguageSavedIsTheOneOfTheNextStart()
        {
            // The saved language setting, the thread's UI culture and the default UI culture for
            // new threads are kept here. The finally block restores all three so later tests start
            // from the same language.
            string saved = Properties.Settings.Default.ProgramLanguage;
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentUICulture, workers = CultureInfo.DefaultThreadCurrentUICulture;
            try
            {
                // What a start does with the language saved by Opciones → Idioma.
                LanguageManager.SetDefaultLanguage("en");
                LanguageManager.LoadDefault();
                Assert.True(LanguageManager.InternationalMode);
                using (var about = new About())
                {
                    Assert.Equal("About Cydaro", about.Text);
                    Assert.Contains("Spell checker:", AllText(about));
                }
                // The same numbered string comes back in English while English is loaded, and as
                // the Spanish text given once Spanish is loaded.
                Assert.Equal("Update error", MultiLang.ml.ml_string(769, "Error al actualizar"));

                LanguageManager.SetDefaultLanguage("es");
                LanguageManager.LoadDefault();
                Assert.False(LanguageManager.InternationalMode);
                using (var about = new About())
                    Assert.Contains("Corrector ortográfico:", AllText(about));
                Assert.Equal("Error al actualizar", MultiLang.ml.ml_string(769, "Error al actualizar"));
            }
            finally
            {
                Properties.Settings.Default.ProgramLanguage = saved;
                LanguageManager.LoadDefault();
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = workers;
            }
        }

        [Fact]
        public void MainOpensTheFileItIsGivenAndAsksToSaveChangesOnClose()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cht");
            new Document { Title = "Apuntes de física", Text1 = "<p>F = m·a</p>" }.Save(path, DocumentFormat.Cht);
            // A run after the last one this month: no welcome dialog, no welcome document, no update check.
            Properties.Settings.Default.LastExecution = DateTime.Now;
            Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
            try
            {
                var main = new Main(path);
                main.Show();
                Application.DoEvents();

                Assert.Equal("Apuntes de física", main.CurrentDocument.Title);
                Assert.Equal(path, main.CurrentDocument.Path);
                Assert.Equal("<p>F = m·a</p>", main.CurrentEditor.BodyHTML);
                // The file given to the constructor is the only document. Its title shows in the
                // window caption, and its path heads the recent documents list.
                Assert.Single(main.Documents);
                Assert.Equal("Apuntes de física - Cydaro", main.Text);
                Assert.Equal(path, Properties.Settings.Default.RecentDocuments[0]);

                main.CurrentDocument.Title = "Apuntes de dinámica";
                // Changing the title makes closing ask about saving, and the question names the
                // new title. Cancel keeps the window open.
                string question = CloseAnswering(main, DialogResult.Cancel);
                Assert.Contains("Apuntes de dinámica", question);
                Assert.False(main.IsDisposed);

                // A save that fails leaves the window open with its changes (no sharing check first).
                File.Delete(path);
                // A folder at the document's path makes saving fail. Uploading is switched off for
                // this attempt, and both changes are undone in finally.
                Directory.CreateDirectory(path);
                bool upload = Properties.Settings.Default.UploadDocuments;
                Properties.Settings.Default.UploadDocuments = false;
                try
                {
                    // Yes tries to save, the failure shows a second box that gets OK, and the
                    // window stays open with its changes.
                    Assert.NotNull(CloseAnswering(main, DialogResult.Yes, DialogResult.OK));
                }
                finally
                {
                    Directory.Delete(path);
                    Properties.Settings.Default.UploadDocuments = upload;
                }
                Assert.False(main.IsDisposed);

                // No discards the changes, so the window closes and is disposed.
                Assert.NotNull(CloseAnswering(main, DialogResult.No));
                Assert.True(main.IsDisposed);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
