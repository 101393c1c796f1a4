using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace System.Html
{
    /// <summary>
    /// Puts the images an HTML text points to inside the text itself, as data URIs.
    /// </summary>
    internal static class HtmlImages
    {
        private static readonly Regex ImageSource = new Regex(@"(<img\b[^>]*?\bsrc\s*=\s*)([""'])(.*?)\2",
                                                              RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Replaces the src of every local image (file URI or path) with a base64 data URI. With
        /// includeWebImages, images on the web are downloaded and embedded too. Images that can't
        /// be read keep their src.
        /// </summary>
        public static string EncodeBase64Images(string html, bool includeWebImages)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            return ImageSource.Replace(html, match =>
            {
                string src = WebUtility.HtmlDecode(match.Groups[3].Value);
                byte[] data = null;
                try
                {
                    Uri uri;
                    if (!Uri.TryCreate(src, UriKind.Absolute, out uri))
                        return match.Value;
                    if (uri.IsFile)
                    {
                        if (File.Exists(uri.LocalPath))
                            data = File.ReadAllBytes(uri.LocalPath);
                    }
                    else if (includeWebImages && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        using (WebClient client = new WebClient())
                        {
                            data = client.DownloadData(uri);
                        }
                    }
                }
                catch (Exception)
                {
                    data = null;
                }
                if (data == null)
                    return match.Value;
                string type = ImageUtilities.GetExtension(data);
                return match.Groups[1].Value + match.Groups[2].Value + "data:image/" + (type == "jpg" ? "jpeg" : type)
                       + ";base64," + Convert.ToBase64String(data) + match.Groups[2].Value;
            });
        }
    }
}
