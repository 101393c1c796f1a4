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
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "chuletas-dialogs-" + Guid.NewGuid().ToString("N"));

        public DialogTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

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
            workspace.AddDocument(new Document { Text1 = html, Language = Web.WebLanguage.GetByValue("es"), IsSaved = true });
            return workspace;
        }

        private static Form Create(string name, Form host)
        {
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
            using (var host = new Form())
            using (Form form = Create(name, host))
            {
                form.Show();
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
                if (!control.Visible)
                    continue;
                Assert.True(parent.ClientRectangle.Contains(control.Bounds), control.Name + " " + control.Bounds + " outside " + parent.Name);
                if ((control is Label || control is ButtonBase) && control.Name.Length > 0)
                    Assert.False(string.IsNullOrEmpty(control.Text) && !(control is ComponentFactory.Krypton.Toolkit.KryptonColorButton), control.Name + " has no text");
                CheckControls(control);
            }
        }

        [Fact]
        public void TemplateEditorSavesTheTemplateMarkedOnItsImage()
        {
            string image = Path.Combine(_folder, "fondo.png");
            using (var bitmap = new Bitmap(200, 100))
                bitmap.Save(image, ImageFormat.Png);
            string saved = Path.Combine(_folder, "plantilla.xml");

            using (var editor = new TemplateEditor())
            {
                editor.Show();
                var picture = Find<PictureBox>(editor, "templateImage");
                AnswerFileDialog(image);
                Find<Button>(editor, "bOpenImage").PerformClick();
                Pump(() => picture.Image != null);
                Assert.Equal("fondo", Find<TextBox>(editor, "templateName").Text);

                // The text area is dragged over the picture, from a quarter to three quarters of it.
                int w = picture.Width, h = picture.Height;
                Raise(picture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, w / 4, h / 4, 0));
                Raise(picture, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, w * 3 / 4, h * 3 / 4, 0));
                Raise(picture, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, w * 3 / 4, h * 3 / 4, 0));
                var save = Find<Button>(editor, "bSave");
                Assert.True(save.Enabled);
                AnswerFileDialog(saved);
                save.PerformClick();
            }

            var template = Template.Load(saved);
            template.LoadComponents();
            Assert.Equal("fondo", template.Name);
            Assert.Equal(new Size(200, 100), template.ImageSize);
            Assert.Equal(File.ReadAllBytes(image), Convert.FromBase64String(template.Image));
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
                    Raise(grid, "OnClick", EventArgs.Empty);
                    Assert.Equal("3x2", Find<Label>(table, "labelTableSize").Text);
                    Find<TextBox>(table, "tableTitle").Text = "Horario";
                    Find<Button>(table, "bAccept").PerformClick();
                }
                string html = workspace.CurrentEditor.BodyHTML;
                Assert.StartsWith("<p>Notas</p><table", html);
                Assert.Contains("<caption>Horario</caption>", html);
                Assert.Equal(2, Regex.Matches(html, "<tr>").Count);
                Assert.Equal(3, Regex.Matches(html, "<th ").Count);
                Assert.Equal(3, Regex.Matches(html, "<td ").Count);
                Assert.Contains("border: 1px solid Black", html);
            }
        }

        [Fact]
        public void TextCompressionCompressesTheDocumentAtTheChosenLevel()
        {
            using (new SmsDictionaries())
            using (var host = new Form())
            {
                const string text = "<p>Mañana por la mañana quedamos porque tenemos que estudiar para el examen.</p>";
                DocumentWorkspace workspace = Workspace(host, text);
                using (var dialog = new TextCompression(workspace))
                {
                    dialog.Show();
                    var size = Find<Label>(dialog, "compressedSize");
                    Pump(() => size.Text.Contains("letras"));
                    Find<TrackBar>(dialog, "compressionLevel").Value = 3;
                    Assert.Equal("Alta", Find<Label>(dialog, "levelName").Text);
                    Find<Button>(dialog, "bAccept").PerformClick();
                    Pump(() => dialog.IsDisposed);
                }
                Document doc = workspace.CurrentDocument;
                Assert.Equal(text, doc.GetMetaData("HtmlBeforeCompression"));
                Assert.True(doc.Text1.Length < text.Length, doc.Text1);
                Assert.Equal(doc.Text1, workspace.CurrentEditor.BodyHTML);
            }
        }

        [Fact]
        public void SummarizerKeepsTheChosenShareOfTheTextAndTheKeywords()
        {
            using (var host = new Form())
            {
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
                    dialog.Controls.Find("loginData", true)[0].Controls.OfType<TextBox>().First().Text = "ana@example.org";
                    Find<Button>(dialog, "bAccept").PerformClick();
                }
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
                using (var dialog = new Welcome())
                {
                    dialog.Show();
                    Assert.Equal(Layout.GetByType(LayoutType.Chuletas6), Find<ComboBox>(dialog, "cLayout").SelectedItem);
                    Find<ComboBox>(dialog, "cLayout").SelectedItem = Layout.GetByType(LayoutType.TextEditor);
                    Assert.Contains("editor de texto normal", Find<Label>(dialog, "labelLayoutDescription").Text);
                    Find<ComboBox>(dialog, "cLanguage").SelectedItem = Web.WebLanguage.GetByValue("ca");
                    Find<ComboBox>(dialog, "cCourse").SelectedItem = Web.WebCourse.Available[2];
                    Find<Button>(dialog, "bAccept").PerformClick();
                }
                settings.Reload();
                Assert.Equal((int)LayoutType.TextEditor, settings.LastLayout);
                Assert.Equal("ca", settings.DefaultLanguage);
                Assert.Equal(Web.WebCourse.Available[2].Value, settings.DefaultCourse);
            }
            finally
            {
                settings.Reset();
            }
        }

        /// <summary>The SMS dictionaries where the compressor reads them, next to the program.</summary>
        private sealed class SmsDictionaries : IDisposable
        {
            private readonly string _folder = Path.Combine(Application.StartupPath, "SmsDictionaries");
            private readonly bool _copied;

            public SmsDictionaries()
            {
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
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>Raises an event of a control through its protected On… method.</summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>Runs the message loop until the condition holds (or ten seconds pass).</summary>
        internal static void Pump(Func<bool> condition)
        {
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
                    if (!form.GetType().FullName.Contains("DialogForm"))
                        continue;
                    timer.Dispose();
                    Button confirm = null;
                    foreach (Control control in form.Controls)
                    {
                        var combo = control as ComboBox;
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
}
