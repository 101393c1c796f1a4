/*
 * Drives the program's dialogs and dock panels as a user would: each form is shown, and its
 * controls, found by name or caption, are set or clicked. Find takes a control by Name from
 * anywhere below a parent and demands exactly one match. Buttons and Descendants walk the whole
 * control tree to pick a button by its text. Host shows a form with a DocumentWorkspace holding
 * one document, which the equation, navigation, search and keyword panels change through
 * workspace.CurrentEditor. The second class tests the query window and joins the Server collection
 * so it shares that collection's fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Chuletas.UI;
using Chuletas.Web;
using ComponentFactory.Krypton.Ribbon;
using Xunit;

namespace Chuletas.Tests
{
    /// <summary>The dialogs and dock panels the program opens: each shown and driven through its controls.</summary>
    public class NewDialogTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Controls.Find with true searches all nested controls. Single throws when the name is
            // missing or used twice, so a renamed control makes the test fail at once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DocumentInfoRechecksEditedPropertiesAndWritesThem()
        {
            // Only the title is empty, so it is the one section in error; the non-strict report is
            // handed to the dialog.
            var document = new Document { Title = "", Course = WebCourse.Available[0], Subject = WebSubject.Available[0], Language = WebLanguage.Available[0], Text1 = "<p>Texto</p>" };
            DocumentQualityReport report = new QualityAnalyzer().AnalyzeDocument(document, false);
            using (var info = new DocumentInfo(document) { Report = report, StrictMode = false, DialogMode = true })
            {
                info.Show();
                Assert.NotEqual("", Find<Control>(info, "errorTitle").Text);
                Assert.Equal("Continuar", Find<Control>(info, "bAccept").Text);

                // Editing a field re-runs the check and updates the same report object, which is
                // why report.Success is already true before the accept click.
                Find<TextBox>(info, "docTitle").Text = "Revolución francesa";
                Find<ComboBox>(info, "docSubject").SelectedItem = WebSubject.Available[2];
                Assert.Equal("", Find<Control>(info, "errorTitle").Text);
                Assert.True(report.Success);

                // Accepting returns OK and copies the edited title and subject into the document.
                Find<Button>(info, "bAccept").PerformClick();
                Assert.Equal(DialogResult.OK, info.DialogResult);
                Assert.Equal("Revolución francesa", document.Title);
                Assert.Equal(WebSubject.Available[2], document.Subject);
            }
        }

        [Fact]
        public void DocumentInfoAnalyzesTheDocumentWithoutAReport()
        {
            // Given no Report, the dialog analyses the document itself when shown: the missing
            // course and the empty text both get error labels.
            var document = new Document { Title = "Apuntes", Text1 = "" };
            using (var info = new DocumentInfo(document))
            {
                info.Show();
                Assert.NotEqual("", Find<Control>(info, "errorCourse").Text);
                Assert.NotEqual("", Find<Control>(info, "errorText").Text);
                // Choosing a course clears its error label, but document.Course stays null because
                // the dialog is never accepted here.
                Find<ComboBox>(info, "docCourse").SelectedIndex = 1;
                Assert.Equal("", Find<Control>(info, "errorCourse").Text);
                Assert.Null(document.Course);
            }
        }

        [Fact]
        public void SymbolGalleryRaisesThePickedSymbol()
        {
            // The gallery sits in a group inside a tab inside a ribbon on a shown form. Load runs
            // after the handler is attached, and the symbols then appear as plain Buttons found by
            // their text.
            var gallery = new SymbolGallery();
            var group = new KryptonRibbonGroup();
            var tab = new KryptonRibbonTab();
            var ribbon = new KryptonRibbon { Dock = DockStyle.Fill };
            group.Items.Add(gallery);
            tab.Groups.Add(group);
            ribbon.RibbonTabs.Add(tab);
            using (var form = new Form())
            {
                form.Controls.Add(ribbon);
                form.Show();
                string picked = null;
                gallery.SymbolSelected += symbol => picked = symbol;
                gallery.Load();

                Button beta = Descendants(form).OfType<Button>().Single(b => b.Text == "β");
                beta.PerformClick();
                Assert.Equal("β", picked);
            }
        }

        /// <summary>A shown form holding a workspace with the document open.</summary>
        private static Form Host(out DocumentWorkspace workspace, Document document)
        {
            // The form is shown before the document is added. Disposing the returned form in the
            // caller's using also disposes the workspace it holds.
            var form = new Form { Width = 700, Height = 500 };
            workspace = new DocumentWorkspace { Dock = DockStyle.Fill };
            form.Controls.Add(workspace);
            form.Show();
            workspace.AddDocument(document);
            return form;
        }

        [Fact]
        public void EquationEditorInsertsTheFormulaImageThatStaysEditableAfterSaving()
        {
            DocumentWorkspace workspace;
            var document = new Document { Text1 = "<p>Física</p>" };
            using (Form form = Host(out workspace, document))
            using (var editor = new EquationEditor(workspace))
            {
                editor.Show();
                // Picking the first entry loads its formula into the preview control, whose text
                // begins x^n = x.
                Find<ListBox>(editor, "equationList").SelectedIndex = 0;
                Assert.StartsWith("x^n = x", Find<MathMLControl.MathMLFormula>(editor, "formula").FormulaText);
                Find<Button>(editor, "bAccept").PerformClick();

                Match image = Regex.Match(workspace.CurrentEditor.BodyHTML, "<img src=\"file://([^\"]+\\.png)\"");
                Assert.True(image.Success, workspace.CurrentEditor.BodyHTML);
                Assert.Contains("<msup>", document.GetMetaData(EquationEditor.GetMetadataKey(image.Groups[1].Value)));
                // The editor hides itself after inserting.
                Assert.False(editor.Visible);

                // Saving embeds the image as a data URI, whose key is the file's.
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cht");
                document.Save(path, DocumentFormat.Cht);
                Document loaded = Document.Load(path);
                // The sheet is saved in the system temp folder rather than a per-test one, so it
                // is deleted right after loading.
                File.Delete(path);
                // The data URI is taken from the loaded text and turned into a key; finding that
                // key shows the MathML survived the cht round trip.
                string src = Regex.Match(loaded.Text1, "src=\"(data:[^\"]+)\"").Groups[1].Value;
                Assert.True(loaded.ContainsMetadata(EquationEditor.GetMetadataKey(src)));
            }
        }

        [Fact]
        public void NavigationFindsTextInTheEditor()
        {
            DocumentWorkspace workspace;
            using (Form form = Host(out workspace, new Document { Text1 = "<p>uno dos</p>" }))
            using (var navigation = new Navigation(workspace))
            {
                form.Controls.Add(navigation);
                // HTML code mode is switched on before searching, and the found word becomes the
                // editor's selection.
                workspace.CurrentEditor.HtmlCodeEditor = true;
                Find<TextBox>(navigation, "searchText").Text = "dos";
                Find<Button>(navigation, "bFind").PerformClick();
                Assert.Equal("dos", workspace.CurrentEditor.SelectedText);

                Find<TextBox>(navigation, "searchText").Text = "tres";
                Find<Button>(navigation, "bFind").PerformClick();
                // A miss is reported in labelResult, which names the searched text.
                Assert.Contains("tres", Find<Control>(navigation, "labelResult").Text);
            }
        }

        [Fact]
        public void SearchReplaceReplacesTheFoundTextAndEveryMatchInTheText()
        {
            DocumentWorkspace workspace;
            var document = new Document { Text1 = "<p title=\"casa\">Casa <b>casa</b> casas</p>" };
            using (Form form = Host(out workspace, document))
            using (var panel = new SearchReplace(workspace))
            {
                form.Controls.Add(panel);
                Find<TextBox>(panel, "findText").Text = "casa";
                Find<TextBox>(panel, "replaceText").Text = "hogar";
                // With whole word on, "Casa" and "casa" are replaced, but "casas" and the title
                // attribute are not, which makes 2 replacements.
                Find<CheckBox>(panel, "cWholeWord").Checked = true;
                Buttons(panel, "Reemplazar todo").PerformClick();
                Assert.Equal("<p title=\"casa\">hogar <b>hogar</b> casas</p>", document.Text1);
                Assert.Equal("Reemplazos hechos: 2", Find<Control>(panel, "labelResult").Text);

                workspace.CurrentEditor.HtmlCodeEditor = true;
                Find<TextBox>(panel, "findText").Text = "hogar";
                Find<TextBox>(panel, "replaceText").Text = "piso";
                // In code mode, Buscar siguiente selects the first "hogar" and Reemplazar changes
                // just that one. The selection then lands on the remaining "hogar".
                Buttons(panel, "Buscar siguiente").PerformClick();
                Buttons(panel, "Reemplazar").PerformClick();
                Assert.Equal("<p title=\"casa\">piso <b>hogar</b> casas</p>", document.Text1);
                Assert.Equal("hogar", workspace.CurrentEditor.SelectedText);
            }
        }

        [Fact]
        public void KeywordPanelWritesTheKeywordInItsColourAndAddsItToTheTags()
        {
            DocumentWorkspace workspace;
            var document = new Document { Text1 = "<p>La célula</p>", Tags = "célula" };
            using (Form form = Host(out workspace, document))
            using (var panel = new Keyword(workspace))
            {
                form.Controls.Add(panel);
                // The keyword list starts from the document's existing tags.
                Assert.Equal(new object[] { "célula" }, Find<ListBox>(panel, "keywordList").Items.Cast<object>());
                Find<TextBox>(panel, "keywordText").Text = "núcleo";
                Buttons(panel, "Insertar").PerformClick();
                // Insertar appends the keyword in bold #C00000 after the last paragraph, adds it
                // to Tags after a comma and a space, and adds it to the list.
                Assert.Equal("<p>La célula</p><b style=\"color:#C00000\">núcleo</b>", document.Text1);
                Assert.Equal("célula, núcleo", document.Tags);
                Assert.Equal(2, Find<ListBox>(panel, "keywordList").Items.Count);
            }
        }

        private static Button Buttons(Control parent, string text)
        {
            // Single: the caption must match exactly one button anywhere in the tree.
            return Descendants(parent).OfType<Button>().Single(b => b.Text == text);
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            // Pre-order walk: each control is followed by all of its own descendants.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}

namespace Chuletas.Tests
{
    /// <summary>The computation query window against the stand-in server.</summary>
    [Collection("Server")]
    public class WolframAlphaTests
    {
        /// <summary>
        /// Taking ServerFixture makes xUnit create the collection's shared fixture before this test
        /// runs; the parameter itself is not kept.
        /// </summary>
        public WolframAlphaTests(ServerFixture server)
        {
        }

        [Fact]
        public void WolframAlphaAnswersAQueryAndInsertsTheResult()
        {
            using (var form = new Form())
            using (var workspace = new DocumentWorkspace { Dock = DockStyle.Fill })
            {
                form.Controls.Add(workspace);
                form.Show();
                var document = new Document { Text1 = "<p>Total:</p>" };
                workspace.AddDocument(document);
                using (var query = new WolframAlpha(workspace))
                {
                    query.Show();
                    Control[] found = query.Controls.Find("queryText", true);
                    // 1,5 is read as 1.5: (1.5 + 2)^2 * 2 = 12.25 * 2 = 24.5, the answer the test
                    // expects.
                    found[0].Text = "(1,5 + 2) ^ 2 * 2";
                    ((Button)query.Controls.Find("bQuery", true)[0]).PerformClick();
                    var insert = (Button)query.Controls.Find("bInsert", true)[0];
                    // The answer arrives asynchronously. The loop pumps messages with DoEvents so
                    // the result can reach the window, and gives up after 20 seconds, leaving
                    // bInsert disabled and the assertions to fail.
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (!insert.Enabled && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    Assert.Contains("24.5", query.Controls.Find("answerText", true)[0].Text);
                    // Insert appends the bare answer after the existing paragraph, with no tag
                    // around it.
                    insert.PerformClick();
                    Assert.Equal("<p>Total:</p>24.5", document.Text1);
                }
            }
        }
    }
}
