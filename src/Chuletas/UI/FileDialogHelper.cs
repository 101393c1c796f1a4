using System.Collections.Generic;
using System.Text;

namespace Chuletas.UI
{
    /// <summary>
    /// Filters of the program's open and save dialogs.
    /// </summary>
    internal static class FileDialogHelper
    {
        /// <summary>
        /// Filter of the images the program reads: all of them together, then each kind.
        /// </summary>
        public static string GetImageFilter()
        {
            return GetSaveFilter(new Dictionary<string, string>
            {
                { "Imágenes", "*.png;*.jpg;*.jpeg;*.gif;*.bmp" },
                { "PNG", "*.png" },
                { "JPEG", "*.jpg;*.jpeg" },
                { "GIF", "*.gif" },
                { "BMP", "*.bmp" }
            });
        }

        /// <summary>
        /// Filter string of the given description/pattern pairs, in their order.
        /// </summary>
        public static string GetSaveFilter(Dictionary<string, string> types)
        {
            var filter = new StringBuilder();
            foreach (KeyValuePair<string, string> type in types)
            {
                if (filter.Length > 0)
                    filter.Append('|');
                filter.Append(type.Key).Append(" (").Append(type.Value).Append(")|").Append(type.Value);
            }
            return filter.ToString();
        }
    }
}
