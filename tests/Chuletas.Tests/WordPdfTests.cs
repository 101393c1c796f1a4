/*
 * Tests that Document loads Word and RTF files and saves PDF and Word output, checked with
 * external tools: LibreOffice (soffice) builds the Word inputs and pdftotext reads back PDF text.
 * xUnit creates a new class instance per test, so each test gets its own GUID-named temp folder,
 * made in the constructor and deleted recursively in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Chuletas.Tests
{
    public class WordPdfTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "chuletas-word-" + Guid.NewGuid().ToString("N"));

        public WordPdfTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static string Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                // All of stdout is read before WaitForExit, since waiting first can stall when the
                // child fills the pipe buffer.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>Makes a Word file of the given type with LibreOffice, from an RTF text.</summary>
        private string MakeWordFile(string extension)
        {
            string rtf = Path.Combine(_folder, "source.rtf");
            File.WriteAllText(rtf, @"{\rtf1\ansi Apuntes de {\b Historia}\par Segundo p\u225?rrafo\par}");
            // A separate profile under /tmp is used, and soffice names its output after the input,
            // so the result is source.<extension> in the folder.
            Run("soffice", "-env:UserInstallation=file:///tmp/chuletas-tests-soffice --headless --convert-to " + extension
                           + " --outdir \"" + _folder + "\" \"" + rtf + "\"");
            return Path.Combine(_folder, "source." + extension);
        }

        private static string PdfText(string pdf)
        {
            // The "-" output file makes pdftotext print to stdout, which Run returns.
            return Run("pdftotext", "\"" + pdf + "\" -");
        }

        [Theory]
        [InlineData("docx")]
        [InlineData("doc")]
        [InlineData("rtf")]
        public void WordFilesOpenWithTheirText(string extension)
        {
            // For rtf no conversion is needed, so the RTF source is written straight to the path.
            string path = extension == "rtf" ? Path.Combine(_folder, "source.rtf") : MakeWordFile(extension);
            if (extension == "rtf")
                File.WriteAllText(path, @"{\rtf1\ansi Apuntes de {\b Historia}\par Segundo p\u225?rrafo\par}");

            Document doc = Document.Load(path);

            string text = System.Html.HtmlUtilities.RemoveTags(doc.Text1);
            Assert.Contains("Apuntes de", text);
            Assert.Contains("Historia", text);
            Assert.Contains("Segundo párrafo", text);
        }

        [Fact]
        public void PdfThroughWord()
        {
            string pdf = Path.Combine(_folder, "sheet.pdf");
            var doc = new Document { Title = "Chuleta", Text1 = "<p>Leyes de Newton</p>" };

            doc.Save(pdf, DocumentFormat.Pdf);

            Assert.Contains("Leyes de Newton", PdfText(pdf));
        }

        [Fact]
        public void PdfThroughWkhtmltopdfWhenWordFails()
        {
            string pdf = Path.Combine(_folder, "sheet.pdf");
            var doc = new Document { Title = "Chuleta", Text1 = "<p>Ley de Ohm</p>" };
            string path = Environment.GetEnvironmentVariable("PATH");
            // With PATH pointing at the empty temp folder, no external programs resolve; Word COM
            // creation must throw, and Save must still produce a PDF.
            Environment.SetEnvironmentVariable("PATH", _folder);
            try
            {
                Assert.Throws<System.Runtime.InteropServices.COMException>(() => new Microsoft.Office.Interop.Word.Application());
                doc.Save(pdf, DocumentFormat.Pdf);
            }
            finally
            {
                // PATH is restored in finally so pdftotext below and other tests can find their
                // programs.
                Environment.SetEnvironmentVariable("PATH", path);
            }

            Assert.Contains("Ley de Ohm", PdfText(pdf));
        }

        [Fact]
        public void SaveAsWordWritesTheHtmlPage()
        {
            string path = Path.Combine(_folder, "sheet.doc");
            var doc = new Document { Title = "Chuleta", Text1 = "<p>Texto</p>" };

            doc.Save(path, DocumentFormat.Word);

            // The Word output is read as plain text and must be an HTML page carrying the title
            // and body.
            string html = File.ReadAllText(path);
            Assert.Contains("<title>Chuleta</title>", html);
            Assert.Contains("<p>Texto</p>", html);
        }
    }
}
