using System.Collections.Generic;
using System.Linq;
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
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DocumentInfoRechecksEditedPropertiesAndWritesThem()
        {
            var document = new Document { Title = "", Course = WebCourse.Available[0], Subject = WebSubject.Available[0], Language = WebLanguage.Available[0], Text1 = "<p>Texto</p>" };
            DocumentQualityReport report = new QualityAnalyzer().AnalyzeDocument(document, false);
            using (var info = new DocumentInfo(document) { Report = report, StrictMode = false, DialogMode = true })
            {
                info.Show();
                Assert.NotEqual("", Find<Control>(info, "errorTitle").Text);
                Assert.Equal("Continuar", Find<Control>(info, "bAccept").Text);

                Find<TextBox>(info, "docTitle").Text = "Revolución francesa";
                Find<ComboBox>(info, "docSubject").SelectedItem = WebSubject.Available[2];
                Assert.Equal("", Find<Control>(info, "errorTitle").Text);
                Assert.True(report.Success);

                Find<Button>(info, "bAccept").PerformClick();
                Assert.Equal(DialogResult.OK, info.DialogResult);
                Assert.Equal("Revolución francesa", document.Title);
                Assert.Equal(WebSubject.Available[2], document.Subject);
            }
        }

        [Fact]
        public void DocumentInfoAnalyzesTheDocumentWithoutAReport()
        {
            var document = new Document { Title = "Apuntes", Text1 = "" };
            using (var info = new DocumentInfo(document))
            {
                info.Show();
                Assert.NotEqual("", Find<Control>(info, "errorCourse").Text);
                Assert.NotEqual("", Find<Control>(info, "errorText").Text);
                Find<ComboBox>(info, "docCourse").SelectedIndex = 1;
                Assert.Equal("", Find<Control>(info, "errorCourse").Text);
                Assert.Null(document.Course);
            }
        }

        [Fact]
        public void SymbolGalleryRaisesThePickedSymbol()
        {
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

        private static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
