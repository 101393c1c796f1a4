namespace Chuletas
{
    using System.Html;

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
    }
}
