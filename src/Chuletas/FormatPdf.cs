/*
 * Saves a document as PDF by writing it to a temporary HTML file and then converting that file.
 * Word automation is tried first, then wkhtmltopdf, then htmldoc, each a fallback for the one
 * before. The two programs are looked for in folders under the application's startup path. If all
 * three fail, an exception leaves Save, and any Word instance that was started is quit either way.
 */
using System;
using System.IO;
using System.Diagnostics;

using Word = Microsoft.Office.Interop.Word;

namespace Chuletas
{
    class FormatPdf
    {
        public static void Save(Document doc, string path)
        {
            // Whichever converter runs takes this same HTML file as input, so it is written once
            // before any attempt.
            string tmp = TempFolder.GetEmptyPath("word", "html");

            FormatHtml.Save(doc, tmp, false, false);

            Word.Application wordApp = null;
            try
            {
                object missing = Type.Missing;

                wordApp = new Word.Application()
                {
                    Visible = false
                };

                Word.Document wordDoc = wordApp.Documents.Open(tmp);

                wordDoc.SaveAs(path, Word.WdSaveFormat.wdFormatPDF);
                wordDoc.Close(missing, missing, missing);
            }
            catch
            {
                // No microsoft office available
                // Try with wkhtmltopdf
                try
                {
                    string appPath = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "wkhtmltopdf"), "wkhtmltopdf.exe");
                    // A bare throw here rethrows the Word failure from the outer catch, and the
                    // nested catch then takes it as the cue to try htmldoc.
                    if (!File.Exists(appPath))
                        throw;

                    using (Process wkhtml2pdf = new Process())
                    {
                        ProcessStartInfo startWKHtml = new ProcessStartInfo()
                        {
                            FileName = appPath,
                            UseShellExecute = false,
                            Arguments = string.Format("\"{0}\" \"{1}\"", tmp, path),
                            WindowStyle = ProcessWindowStyle.Hidden
                        };
                        wkhtml2pdf.StartInfo = startWKHtml;
                        wkhtml2pdf.Start();
                        wkhtml2pdf.WaitForExit();
                        // A converter that fails is passed over as a missing one is.
                        if (wkhtml2pdf.ExitCode != 0)
                            throw;
                    }
                }
                catch
                {
                    string appPath = Path.Combine(Path.Combine(System.Windows.Forms.Application.StartupPath, "html2pdf"), "htmldoc.exe");
                    // When htmldoc is also absent, this rethrows the exception the nested catch
                    // received, so it propagates out of Save after the finally block runs.
                    if (!File.Exists(appPath))
                        throw;

                    using (Process htmldoc = new Process())
                    {
                        ProcessStartInfo startHtmldoc = new ProcessStartInfo()
                        {
                            FileName = appPath,
                            UseShellExecute = false,
                            Arguments = string.Format("--webpage -f \"{0}\" \"{1}\"", path, tmp),
                            WindowStyle = ProcessWindowStyle.Hidden
                        };
                        htmldoc.StartInfo = startHtmldoc;
                        htmldoc.Start();
                        htmldoc.WaitForExit();
                        if (htmldoc.ExitCode != 0)
                            throw;
                    }
                }
            }
            finally
            {
                if (wordApp != null)
                {
                    object missing = Type.Missing;
                    wordApp.Quit(ref missing, ref missing, ref missing);
                }
            }
        }
	}
}
