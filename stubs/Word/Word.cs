// Stand-in for the Word interop assembly: only the members FormatWord and FormatPdf call. Word is
// a host program that this machine lacks; the conversions are handed on to LibreOffice (soffice).
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatHTML = 8,
        wdFormatPDF = 17
    }

    public class Application
    {
        public Application()
        {
            if (Office.Find() == null)
                throw new COMException("Word (LibreOffice) is not installed");
            Documents = new Documents();
        }

        /// <summary>
        /// Ignored here; in Word setting it shows or hides the application's window.
        /// </summary>
        public bool Visible { get; set; }

        public Documents Documents { get; private set; }

        /// <summary>
        /// Both Quit overloads do nothing here, whereas Word's Quit closes the application.
        /// </summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }

        public void Quit(object saveChanges, object originalFormat, object routeDocument) { }
    }

    public class ApplicationClass : Application
    {
    }

    public class Documents
    {
        public Document Open(string fileName)
        {
            if (!File.Exists(fileName))
                throw new COMException("File not found: " + fileName);
            return new Document(fileName);
        }

        /// <summary>
        /// Every option but the file name is ignored here; Word applies them, such as read-only
        /// opening or passwords.
        /// </summary>
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
                             ref object passwordDocument, ref object passwordTemplate, ref object revert,
                             ref object writePasswordDocument, ref object writePasswordTemplate, ref object format,
                             ref object encoding, ref object visible, ref object openAndRepair,
                             ref object documentDirection, ref object noEncodingDialog)
        {
            return Open((string)fileName);
        }
    }

    public class Document
    {
        private readonly string _path;

        internal Document(string path)
        {
            _path = path;
        }

        public void SaveAs(object fileName, object fileFormat)
        {
            string target = (string)fileName;
            // Any format other than PDF is written as HTML here, whereas Word saves in the format
            // asked for.
            bool pdf = (WdSaveFormat)fileFormat == WdSaveFormat.wdFormatPDF;
            string outDir = Path.Combine(Path.GetTempPath(), "soffice-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(outDir);
            Office.Run(string.Format("--headless --convert-to {0} --outdir \"{1}\" \"{2}\"",
                                     pdf ? "pdf" : "html:\"HTML (StarWriter)\"", outDir, _path));
            string produced = Path.Combine(outDir, Path.GetFileNameWithoutExtension(_path) + (pdf ? ".pdf" : ".html"));
            if (!File.Exists(produced))
                throw new COMException("The conversion of " + _path + " failed");
            // The exported images stay beside the HTML, as Word leaves them.
            foreach (string file in Directory.GetFiles(outDir))
            {
                string dest = file == produced ? target : Path.Combine(Path.GetDirectoryName(target), Path.GetFileName(file));
                File.Copy(file, dest, true);
            }
        }

        public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
                           ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended,
                           ref object embedTrueTypeFonts, ref object saveNativePictureFormat, ref object saveFormsData,
                           ref object saveAsAOCELetter, ref object encoding, ref object insertLineBreaks,
                           ref object allowSubstitutions, ref object lineEnding, ref object addBiDiMarks)
        {
            SaveAs(fileName, fileFormat);
        }

        /// <summary>
        /// Both Close overloads do nothing here, whereas Word's Close closes the document.
        /// </summary>
        public void Close(object saveChanges, object originalFormat, object routeDocument) { }

        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
    }

    internal static class Office
    {
        internal static string Find()
        {
            foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
            {
                string candidate = Path.Combine(dir, "soffice");
                if (dir.Length > 0 && File.Exists(candidate))
                    return candidate;
            }
            return null;
        }

        /// <summary>
        /// Runs one conversion in a profile of its own: an office still running with a shared
        /// profile would take the request over and answer with its own document.
        /// </summary>
        internal static void Run(string arguments)
        {
            string profile = Path.Combine(Path.GetTempPath(), "soffice-profile-" + Guid.NewGuid().ToString("N"));
            var info = new ProcessStartInfo(Find(), "-env:UserInstallation=" + new Uri(profile).AbsoluteUri + " " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
            }
            try
            {
                Directory.Delete(profile, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
