/*
 * Saves by writing HTML through FormatHtml. Loads by driving Word hidden: it opens the file, saves
 * it as HTML to a temporary path, closes it, then cleans that HTML and returns it as Text1 of a
 * new document. Word is quit in finally whether conversion succeeds or fails, and null comes back
 * when the document can't be opened or no HTML file appears.
 */
using System; 

using System.IO;

using Microsoft.Office.Interop.Word;
using ml = MultiLang.ml;

using System.Html;


namespace Chuletas
{
    class FormatWord
    {
        /// <summary>
        /// Writes HTML with FormatHtml's defaults, no applied styles and images embedded, whatever
        /// extension path has.
        /// </summary>
        public static void Save(Document doc, string path)
        {
            FormatHtml.Save(doc, path);
        }

        /// <summary>
        /// Carga un documento de WORD.
        /// Requiere Word Office 2007 según http://support.microsoft.com/kb/924599 
        /// Requiere Word Office 2010 según http://blogs.msdn.com/b/vsto/archive/2009/10/07/visual-studio-tools-for-office-vsto-support-for-office-2010.aspx
        /// </summary>
        public static Document Load(string path)
        {
            Microsoft.Office.Interop.Word.Application objWord = null;

            try
            {
                object oMissing = System.Type.Missing;
                objWord = new ApplicationClass();
                objWord.Visible = false;

                object objFileName = path;
                Microsoft.Office.Interop.Word.Document objDoc = objWord.Documents.Open(ref objFileName, ref oMissing, ref oMissing,
                                                                                        ref oMissing, ref oMissing, ref oMissing,
                                                                                        ref oMissing, ref oMissing, ref oMissing,
                                                                                        ref oMissing, ref oMissing, ref oMissing,
                                                                                        ref oMissing, ref oMissing, ref oMissing);

                // A fresh temporary path with an html extension receives Word's export.
                string filename = TempFolder.GetEmptyPath("word", "html");

                if (objDoc != null)
                {
                    object outputFileName = filename;
                    object fileFormat = WdSaveFormat.wdFormatHTML;
                    objDoc.SaveAs(ref outputFileName, ref fileFormat, ref oMissing, ref oMissing,
                                  ref oMissing, ref oMissing, ref oMissing,
                                  ref oMissing, ref oMissing, ref oMissing,
                                  ref oMissing, ref oMissing, ref oMissing,
                                  ref oMissing, ref oMissing, ref oMissing);
                    // The document is closed after export; the Word process itself is quit in
                    // finally.
                    objDoc.Close(ref oMissing, ref oMissing, ref oMissing);

                    if (File.Exists(filename))
                    {
                        // Read with Encoding.Default, the system's ANSI code page.
                        string content = File.ReadAllText(filename, System.Text.Encoding.Default);
                        HtmlCleaner hc = new HtmlCleaner();
                        // The cleaner gets the temporary folder and the folder of the exported
                        // file, against which the HTML's relative paths resolve.
                        hc.ImagePath = TempFolder.TempPath;
                        hc.RelativePath = Path.GetDirectoryName(filename);
                        content = hc.Clean(content);
                        return new Document() { Text1 = content };
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one with the file itself, is reported as Word not being
                // installed, with the failure itself as the inner exception.
                throw new InvalidOperationException(ml.ml_string(471, "Para poder abrir archivos de Word es necesario que Microsoft Office esté instalado."), ex);
            }
            finally
            {
                // objWord stays null when Word could not be started, so there is nothing to quit.
                if (objWord != null)
                    objWord.Quit(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }

            // Reached when Open returned null or the exported file is missing.
            return null;
        }
    }
}
