namespace System
{
    /// <summary>
    /// Helpers for image data.
    /// </summary>
    internal static class ImageUtilities
    {
        /// <summary>The file extension (without dot) of the image format that the bytes start with.</summary>
        public static string GetExtension(byte[] image)
        {
            if (StartsWith(image, 0x89, 0x50, 0x4E, 0x47))
                return "png";
            if (StartsWith(image, 0xFF, 0xD8))
                return "jpg";
            if (StartsWith(image, 0x47, 0x49, 0x46))
                return "gif";
            if (StartsWith(image, 0x42, 0x4D))
                return "bmp";
            return "img";
        }

        private static bool StartsWith(byte[] data, params byte[] magic)
        {
            if (data == null || data.Length < magic.Length)
                return false;
            for (int i = 0; i < magic.Length; i++)
            {
                if (data[i] != magic[i])
                    return false;
            }
            return true;
        }
    }
}
