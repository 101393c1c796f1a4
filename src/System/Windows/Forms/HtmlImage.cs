/*
 * Wraps an img element of the editor so callers can read and write its source path, float
 * position, alternative text and inline style, and load the picture itself. Url converts between
 * file URLs in the src attribute and local paths. Position and Restore both work on the element's
 * inline style, and Border gets a BorderManager bound to this object.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Html;
using System.IO;
using System.Web;
using Image = System.Drawing.Image;

namespace System.Windows.Forms
{
  /// <summary>
  /// Represents an image in an <see cref="HtmlEditor" />.
  /// </summary>
  public class HtmlImage : HtmlObject
  {
    internal HtmlImage(HtmlElement element, HtmlEditor editor)
      : base(element, editor)
    {
      Border = new BorderManager(this);
    }

    /// <summary>
    /// The image local path.
    /// </summary>
    public string Url
    {
      get
      {
        string src = _element.GetAttribute("src");
        if (src.StartsWith("file://", StringComparison.CurrentCultureIgnoreCase))
        {
          src = src.Substring(7);
          if (src.StartsWith(@"/") && Path.DirectorySeparatorChar == '\\')
            src = src.Substring(1);
          return Uri.UnescapeDataString(src);
        }
        return src;
      }
      set
      {
        // Only a path that exists on disk gets the file scheme. Anything else, such as a web
        // address, is stored as given.
        if (File.Exists(value))
          _element.SetAttribute("src", @"file://" + value);
        else
          _element.SetAttribute("src", value);
      }
    }

    /// <summary>
    /// Flow position for image.
    /// </summary>
    public ImagePosition Position
    {
      get
      {
        if (_element.Style != null)
        {
          if (_element.Style.IndexOf("float: left", StringComparison.InvariantCultureIgnoreCase) >= 0)
            return ImagePosition.FloatLeft;
          if (
              _element.Style.IndexOf("float: right", StringComparison.InvariantCultureIgnoreCase) >=
              0)
            return ImagePosition.FloatRight;
        }
        // A null style, or one without a matching float, reads as Inline. The match is a substring
        // search, so the exact "float: left" spacing must be present.
        return ImagePosition.Inline;
      }
      set
      {
        switch (value)
        {
          case ImagePosition.FloatLeft:
            SetStyle("float", "left");
            break;

          case ImagePosition.FloatRight:
            SetStyle("float", "right");
            break;

          case ImagePosition.Inline:
            SetStyle("float", "none");
            break;
        }
      }
    }

    public Image Image
    {
      get { return Image.FromFile(Url); }
    }

    public string AlternativeText
    {
      get { return _element.GetAttribute("alt"); }
      set { _element.SetAttribute("alt", value); }
    }

    public BorderManager Border { get; private set; }

    public void Restore()
    {
      // Clears the whole inline style, so Position reads Inline afterwards.
      _element.Style = string.Empty;
    }
  }
}
