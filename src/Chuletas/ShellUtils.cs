namespace Chuletas
{
    using System.Diagnostics;
    using System.Drawing;
    using System.Html;
    using System.Windows.Forms;

    /// <summary>
    /// File and shell helpers of the program.
    /// </summary>
    internal static class ShellUtils
    {
        /// <summary>
        /// A path in folder, named prefix plus a number, that no file uses yet; the extension is
        /// given without its dot.
        /// </summary>
        public static string FindEmptyPath(string folder, string prefix, string extension)
        {
            return HtmlHelpers.FindEmptyPath(folder, prefix, extension);
        }

        /// <summary>
        /// Opens a web or mailto: address with the desktop's default program.
        /// </summary>
        public static void OpenWebBrowser(string url)
        {
            // Mono finds no program for an address on Linux, so the desktop's opener is started.
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
            else
                Process.Start(url);
        }

        /// <summary>
        /// Gives a window the program's icon (the one of its executable, when it has one).
        /// </summary>
        public static void LoadWindowIcon(Form form)
        {
            try
            {
                form.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            }
            catch (System.Exception)
            {
                // No icon to take: the window keeps the default one.
            }
        }
    }
}
