using System.IO;
using System.Html;

namespace Chuletas
{
    /// <summary>
    /// The program's folder for temporary files. The files are left in place.
    /// </summary>
    internal static class TempFolder
    {
        public static string TempPath
        {
            get { return Path.Combine(Path.GetTempPath(), "Chuletas"); }
        }

        /// <summary>A path in the temp folder that no file uses yet; extension without its dot.</summary>
        public static string GetEmptyPath(string prefix, string extension)
        {
            Directory.CreateDirectory(TempPath);
            return HtmlHelpers.FindEmptyPath(TempPath, prefix, extension);
        }
    }
}
