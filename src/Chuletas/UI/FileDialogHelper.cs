using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;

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
        /// Filter of an open dialog: the given description/pattern pairs, in their order.
        /// </summary>
        public static string GetOpenFilter(Dictionary<string, string> types)
        {
            return GetSaveFilter(types);
        }

        /// <summary>
        /// Asks where to save an image, offering one type per image encoder; the encoder of the
        /// chosen type, or null when the dialog was cancelled.
        /// </summary>
        public static ImageCodecInfo ShowSaveImage(SaveFileDialog dialog)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            var types = new Dictionary<string, string>();
            foreach (ImageCodecInfo encoder in encoders)
                types[encoder.FormatDescription] = encoder.FilenameExtension.ToLowerInvariant();
            dialog.Filter = GetSaveFilter(types);
            if (dialog.ShowDialog() != DialogResult.OK)
                return null;
            return encoders[dialog.FilterIndex - 1];
        }

        /// <summary>
        /// Filter string of the given description/pattern pairs, in their order.
        /// </summary>
        public static string GetSaveFilter(this Dictionary<string, string> types)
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
