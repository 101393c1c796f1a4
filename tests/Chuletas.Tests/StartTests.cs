using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Chuletas.UI;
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

        private static string AllText(Control control)
        {
            return control.Text + " " + string.Join(" ", control.Controls.Cast<Control>().Select(AllText));
        }

        /// <summary>Closes the form answering the first message box with answer; returns its text (null when none showed).</summary>
        private static string CloseAnswering(Form form, DialogResult answer)
        {
            string text = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (box == null)
                    return;
                timer.Stop();
                text = AllText(box);
                box.DialogResult = answer;
            };
            timer.Start();
            form.Close();
            timer.Dispose();
            return text;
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
                Assert.Single(main.Documents);
                Assert.Equal("Apuntes de física - Cydaro", main.Text);
                Assert.Equal(path, Properties.Settings.Default.RecentDocuments[0]);

                main.CurrentDocument.Title = "Apuntes de dinámica";
                string question = CloseAnswering(main, DialogResult.Cancel);
                Assert.Contains("Apuntes de dinámica", question);
                Assert.False(main.IsDisposed);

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
