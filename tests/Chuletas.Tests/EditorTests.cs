/*
 * Drives DocumentEditor and DocumentWorkspace through their public members and asserts on the
 * Document texts they write back to. The editor tests cover side switching, HTML code mode through
 * the editor's single TextBox, case changes and inserts, undo and redo, spell check, live preview,
 * paste modes and find. The workspace test hosts a real form, selects tabs through the Krypton
 * navigators and clicks close buttons found by walking the control tree with AllControls.
 * Documents start marked saved so a test can see an edit clear IsSaved.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Chuletas.UI;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using Xunit;

namespace Chuletas.Tests
{
    /// <summary>The document editor on a Document, and the workspace of editors.</summary>
    public class EditorTests
    {
        /// <summary>
        /// IsSaved starts true so an edit that marks the document unsaved shows up as a change.
        /// </summary>
        private static Document NewDocument(string front, string back = null)
        {
            return new Document { Text1 = front, Text2 = back, IsSaved = true };
        }

        /// <summary>
        /// Single throws if the editor holds no TextBox or more than one, so this assumes the code
        /// view is its only one.
        /// </summary>
        private static TextBox CodeBox(Control editor)
        {
            return editor.Controls.OfType<TextBox>().Single();
        }

        [Fact]
        public void EditorShowsTheDocumentText()
        {
            using (var editor = new DocumentEditor(NewDocument("<p>Hola <b>mundo</b></p>")))
                Assert.Equal("<p>Hola <b>mundo</b></p>", editor.BodyHTML);
        }

        [Fact]
        public void HtmlCodeEditsReachTheSideBeingEditedAndMarkTheDocumentUnsaved()
        {
            Document doc = NewDocument("<p>a</p>", "<p>b</p>");
            using (var editor = new DocumentEditor(doc))
            {
                editor.HtmlCodeEditor = true;
                Assert.Equal("<p>a</p>", CodeBox(editor).Text);
                // Setting the box text writes through to Text1 at once and clears IsSaved, with no
                // separate commit step.
                CodeBox(editor).Text = "<p>uno</p>";
                Assert.Equal("<p>uno</p>", doc.Text1);
                Assert.False(doc.IsSaved);

                // After switching to the back, the box shows Text2 and edits land there alone;
                // Text1 keeps "<p>uno</p>".
                editor.EditingSide = DocumentSide.Back;
                Assert.Equal("<p>b</p>", CodeBox(editor).Text);
                CodeBox(editor).Text = "<p>dos</p>";
                Assert.Equal("<p>dos</p>", doc.Text2);
                Assert.Equal("<p>uno</p>", doc.Text1);

                // An empty selection at offset 0 puts the caret at the very start, so the rule
                // lands before "<p>dos</p>".
                CodeBox(editor).Select(0, 0);
                editor.InsertHorizontalRule(false);
                Assert.Equal("<hr /><p>dos</p>", doc.Text2);

                // Leaving code mode, the body shows the source as last edited in the box.
                editor.HtmlCodeEditor = false;
                Assert.Equal("<hr /><p>dos</p>", editor.BodyHTML);
            }
        }

        [Fact]
        public void SwitchingSidesKeepsEachSideText()
        {
            Document doc = NewDocument("<p>uno</p>", "<p>dos</p>");
            using (var editor = new DocumentEditor(doc))
            {
                editor.EditingSide = DocumentSide.Back;
                Assert.Equal("<p>dos</p>", editor.BodyHTML);
                // BodyHTML writes to the side being edited; switching away and back brings that
                // text back unchanged.
                editor.BodyHTML = "<p>tres</p>";
                editor.EditingSide = DocumentSide.Front;
                Assert.Equal("<p>uno</p>", editor.BodyHTML);
                editor.EditingSide = DocumentSide.Back;
                Assert.Equal("<p>tres</p>", editor.BodyHTML);
                Assert.Equal("<p>uno</p>", doc.Text1);
                Assert.Equal("<p>tres</p>", doc.Text2);
            }
        }

        [Fact]
        public void TextIsThePlainTextAndTheSourceInHtmlCodeMode()
        {
            using (var editor = new DocumentEditor(NewDocument("<p>Hola <b>mundo</b></p><p>adi&oacute;s</p>")))
            {
                // Outside code mode, Text is plain text: tags are dropped and the entity &oacute;
                // is decoded to ó.
                Assert.Contains("Hola mundo", editor.Text);
                Assert.Contains("adiós", editor.Text);
                Assert.DoesNotContain("<", editor.Text);
                // TextLength matches the length of Text.
                Assert.Equal(editor.Text.Length, editor.TextLength);
                editor.HtmlCodeEditor = true;
                // In code mode, Text is the raw source with its entity left as written.
                Assert.Equal("<p>Hola <b>mundo</b></p><p>adi&oacute;s</p>", editor.Text);
            }
        }

        [Fact]
        public void CaseChangesAndInsertsReachTheBody()
        {
            Document doc = NewDocument("<p>Hola</p>");
            using (var editor = new DocumentEditor(doc))
            {
                // As the ribbon's case buttons do when nothing is selected.
                Assert.True(string.IsNullOrEmpty(editor.SelectedHTML));
                // With nothing selected, the case change runs over the whole body and the result
                // is written back.
                editor.BodyHTML = TextCase.DoHtmlTransformation(editor.BodyHTML, CaseTransformation.AllUpper);
                Assert.Equal("<p>HOLA</p>", doc.Text1);

                // Each insert follows the previous one in call order, and InsertText escapes '<'
                // as &lt;.
                editor.InsertHorizontalRule(false);
                editor.InsertAbbreviation("Ab.", "Abreviatura", false);
                editor.InsertQuote("Cita", false);
                editor.InsertText("a < b", false);
                // Size(2, 3) gives 3 rows of 2 cells: the first row holds 2 th, leaving 2 × 2 = 4
                // td, plus a caption.
                editor.InsertTable(new Size(2, 3), "Tabla", true, Color.Black, false);
                // The body is parsed so table structure can be queried by XPath rather than by
                // matching strings.
                var html = new HtmlAgilityPack.HtmlDocument();
                html.LoadHtml(doc.Text1);
                Assert.StartsWith("<p>HOLA</p><hr /><abbr title=\"Abreviatura\">Ab.</abbr><blockquote>Cita</blockquote>a &lt; b<table", doc.Text1);
                Assert.Equal("Tabla", html.DocumentNode.SelectSingleNode("//table/caption").InnerText);
                Assert.Equal(3, html.DocumentNode.SelectNodes("//tr").Count);
                Assert.Equal(2, html.DocumentNode.SelectNodes("//tr[1]/th").Count);
                Assert.Equal(4, html.DocumentNode.SelectNodes("//td").Count);
            }
        }

        [Fact]
        public void UndoAndRedoStepThroughTheBodiesWithoutABrowserEngine()
        {
            Document doc = NewDocument("<p>a</p>");
            using (var editor = new DocumentEditor(doc))
            {
                // A fresh editor has no history, so nothing can be undone before the first insert.
                Assert.False(editor.CanUndo);
                editor.InsertHorizontalRule(false);
                Assert.True(editor.CanUndo);
                // Undo restores the body from before the insert, and Redo applies the insert
                // again.
                editor.Undo();
                Assert.Equal("<p>a</p>", doc.Text1);
                Assert.True(editor.CanRedo);
                editor.Redo();
                Assert.Equal("<p>a</p><hr />", doc.Text1);
            }
        }

        [Fact]
        public void SpellCheckModeMarksUnknownWordsKeepsTheTextAndNeedsADictionary()
        {
            Document doc = NewDocument("<p>La c&eacute;lula tiene nucleo</p>");
            doc.Language = Web.WebLanguage.GetByValue("es");
            using (var editor = new DocumentEditor(doc))
            {
                // With a language set, spell check turns on, text formatting is disabled and
                // BodyHTML keeps the document's own HTML.
                editor.SpellChecker = true;
                Assert.True(editor.SpellChecker);
                Assert.False(editor.CanFormatText);
                Assert.Equal("<p>La c&eacute;lula tiene nucleo</p>", editor.BodyHTML);
                // The browser shows unknown words wrapped in spans: "nucleo" is marked, while
                // "célula", decoded from its entity, is not.
                string shown = editor.WebBrowser.BodyHTML;
                Assert.Contains(">nucleo</span>", shown);
                Assert.DoesNotContain(">célula</span>", shown);
                // DisableModifiers puts the unmarked document HTML back into the browser.
                editor.DisableModifiers();
                Assert.Equal("<p>La c&eacute;lula tiene nucleo</p>", editor.WebBrowser.BodyHTML);

                // Without a language, asking for spell check leaves it off.
                doc.Language = null;
                editor.SpellChecker = true;
                Assert.False(editor.SpellChecker);
            }
        }

        [Fact]
        public void LivePreviewRestoresTheFirstStateWhenUndone()
        {
            using (var editor = new DocumentEditor(NewDocument("<p>a</p>")))
            {
                object restored = null;
                // A second start while a preview is running keeps the first state and callback, so
                // undoing hands back "Arial".
                editor.StartLivePreview("Arial", state => restored = state);
                editor.StartLivePreview("Verdana", state => restored = "segunda");
                Assert.True(editor.IsInLivePreview);
                editor.EndLivePreview(true);
                Assert.Equal("Arial", restored);
                Assert.False(editor.IsInLivePreview);

                restored = null;
                editor.StartLivePreview("Arial", state => restored = state);
                // Ending without undo does not call the callback.
                editor.EndLivePreview(false);
                Assert.Null(restored);
            }
        }

        [Fact]
        public void PasteModesInsertTheClipboardHtmlPlainOrWithoutFontSizes()
        {
            Document doc = NewDocument("");
            using (var editor = new DocumentEditor(doc))
            {
                var operations = new System.Collections.Generic.List<Operation>();
                editor.DoingOperation += (sender, e) => operations.Add(e.Data);
                var data = new DataObject();
                // The HTML clipboard format carries a header and a fragment between StartFragment
                // and EndFragment markers; IgnoreFontSizes keeps the color and drops font-size.
                data.SetData(DataFormats.Html, "Version:0.9\r\n<html><body><!--StartFragment--><span style=\"font-size: 20pt; color: red\">Hola</span><!--EndFragment--></body></html>");
                data.SetData(DataFormats.UnicodeText, "Hola <b>");
                Clipboard.SetDataObject(data, true);

                editor.Paste(PasteMode.IgnoreFontSizes);
                Assert.Equal("<span style=\"color: red\">Hola</span>", doc.Text1);
                // AsText pastes the Unicode text and escapes "<b>" to "&lt;b&gt;".
                editor.Paste(PasteMode.AsText);
                Assert.EndsWith("Hola &lt;b&gt;", doc.Text1);
                // Each paste raises DoingOperation with Pasting and then None, so two pastes give
                // four events.
                Assert.Equal(new[] { Operation.Pasting, Operation.None, Operation.Pasting, Operation.None }, operations.ToArray());
            }
        }

        [Fact]
        public void FindSelectsTheNextMatchInHtmlCodeMode()
        {
            using (var editor = new DocumentEditor(NewDocument("<p>Casa casas casa</p>")))
            {
                editor.HtmlCodeEditor = true;
                // In "<p>Casa casas casa</p>", "casa" ignoring case starts at offsets 3 ("Casa"),
                // 8 (inside "casas") and 14; each call's flags decide which one is selected in the
                // code box.
                Assert.True(editor.FindString("casa", false, true, false));
                Assert.Equal(3, CodeBox(editor).SelectionStart);
                Assert.True(editor.FindString("casa", true, true, false));
                Assert.Equal(14, CodeBox(editor).SelectionStart);
                Assert.True(editor.FindString("casa", false, false, true));
                Assert.Equal(8, CodeBox(editor).SelectionStart);
                Assert.Equal("casa", editor.SelectedText);
                // A string with no match returns false.
                Assert.False(editor.FindString("perro", false, false, false));
            }
        }

        [Fact]
        public void WorkspaceAddsSwitchesAndClosesDocumentsRaisingItsEvents()
        {
            using (var form = new Form())
            using (var workspace = new DocumentWorkspace { Dock = DockStyle.Fill })
            {
                form.Controls.Add(workspace);
                form.Show();
                // The counters record event raises, and cancelClose starts true so the first close
                // click is vetoed.
                int changes = 0, sideChanges = 0;
                bool cancelClose = true;
                string externalFile = null;
                workspace.DocumentChanged += delegate { changes++; };
                workspace.SideChanging += delegate { sideChanges++; };
                workspace.DocumentClosing += (sender, e) => e.Cancel = cancelClose;
                workspace.LoadExternalFile += (sender, e) => externalFile = e.Data;

                Document first = NewDocument("<p>uno</p>", "<p>detrás</p>"), second = NewDocument("<p>dos</p>");
                // Each added document becomes current and raises DocumentChanged, so two adds
                // count 2.
                DocumentEditor firstEditor = workspace.AddDocument(first);
                workspace.AddDocument(second);
                Assert.Same(second, workspace.CurrentDocument);
                Assert.Equal(2, workspace.OpenDocuments);
                Assert.Equal(2, changes);

                // The page is selected through the navigator that holds it, two parents up, which
                // raises DocumentChanged a third time.
                var documents = (KryptonDocumentWorkspace)workspace.Workspace;
                KryptonPage firstPage = documents.GetPageByTag(firstEditor);
                ((KryptonNavigator)firstPage.Parent.Parent).SelectedPage = firstPage;
                Assert.Same(firstEditor, workspace.CurrentEditor);
                Assert.Equal(3, changes);

                // The workspace has one navigator of its own for sides; picking index 1 raises
                // SideChanging once and shows the back text.
                KryptonNavigator sides = workspace.Controls.OfType<KryptonNavigator>().Single();
                sides.SelectedPage = sides.Pages[1];
                Assert.Equal(1, sideChanges);
                Assert.Equal("<p>detrás</p>", firstEditor.BodyHTML);

                var data = new DataObject();
                data.SetFileDropList(new StringCollection { "/tmp/apuntes.cht" });
                // Dropping a file list on an editor raises LoadExternalFile with the dropped path.
                firstEditor.DoDragDrop(data);
                Assert.Equal("/tmp/apuntes.cht", externalFile);

                // The page's close button is the last Button under that navigator whose parent is
                // tagged with the page.
                Button close = AllControls(firstPage.Parent.Parent).OfType<Button>().Last(b => b.Parent.Tag == firstPage);
                close.PerformClick();
                Assert.Equal(2, workspace.OpenDocuments);
                cancelClose = false;
                close.PerformClick();
                Assert.Equal(1, workspace.OpenDocuments);
                // Once the first document closes, the second is current and the only entry in
                // Documents.
                Assert.Same(second, workspace.CurrentDocument);
                Assert.Equal(new[] { second }, workspace.Documents);

                // After the only document closes there is none current, till a new one comes.
                KryptonPage secondPage = documents.GetPageByTag(workspace.CurrentEditor);
                // Closing the last document leaves CurrentDocument null until another is added.
                AllControls(secondPage.Parent.Parent).OfType<Button>().Last(b => b.Parent.Tag == secondPage).PerformClick();
                Assert.Null(workspace.CurrentDocument);
                Document third = NewDocument("<p>tres</p>");
                workspace.AddDocument(third);
                Assert.Same(third, workspace.CurrentDocument);
                Assert.Equal("<p>tres</p>", workspace.CurrentEditor.BodyHTML);
            }
        }

        /// <summary>
        /// Pre-order depth-first walk: each child is yielded before all of its descendants, and the
        /// parent itself is never yielded.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }
    }
}
