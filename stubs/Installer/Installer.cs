// Stand-in for the program's Windows installer: it installs nothing. The stand-in server serves this
// program as the update's download, with "cydaro-version=<version of the URL>" appended after its
// last byte; started, it shows one window that names itself and that version, and exits when closed.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Installer
{
    internal static class Program
    {
        internal const string VersionMark = "cydaro-version=";

        [STAThread]
        private static void Main()
        {
            string file = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(Assembly.GetExecutingAssembly().Location));
            int mark = file.LastIndexOf(VersionMark, StringComparison.Ordinal);
            string version = mark < 0 ? "?" : file.Substring(mark + VersionMark.Length).Trim();

            var form = new Form { Text = "Cydaro " + version + " - installer stand-in", Width = 420, Height = 140, StartPosition = FormStartPosition.CenterScreen };
            form.Controls.Add(new Label
            {
                Text = "Installer stand-in: this would install Cydaro " + version + ". It installs nothing; close this window to finish.",
                Dock = DockStyle.Fill,
                Padding = new Padding(12)
            });
            Application.Run(form);
        }
    }
}
