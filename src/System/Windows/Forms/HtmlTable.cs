/*
 * Edits a table element in the editor, reaching its rows, cells and caption either through the
 * browser DOM's own table methods called by InvokeMember or by rewriting its markup. The markup
 * path, used by ShowHeadings and DeleteWithoutContent, builds new HTML and passes it to
 * SetTableOuterHtml. That method swaps the element in the page and points _element at the
 * replacement, so later calls act on the new element.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Html;
using System.Linq;
using System.Text;
using System.Web;
using HtmlAgilityPack;
using Image = System.Drawing.Image;
using Uri = System.Uri;
using HtmlNode = HtmlAgilityPack.HtmlNode;

namespace System.Windows.Forms
{
  public class HtmlTable : HtmlObject
  {
    internal HtmlTable(HtmlElement element, HtmlEditor editor)
      : base(element, editor)
    {
      Border = new BorderManager(this);
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Clear enough.")]
    public bool ShowHeadings
    {
      get { return _element.GetElementsByTagName("th").Count > 0; }
      set
      {
        // Equal values return early, so no markup is rebuilt and the element is not replaced.
        if (ShowHeadings != value)
        {
          var doc = new HtmlAgilityPack.HtmlDocument();
          doc.LoadHtml(_element.OuterHtml);
          if (value)
          {
            // Turning headings on renames only the td cells of the first row to th. Turning them
            // off renames every th in the table back to td.
            var tr = doc.DocumentNode.SelectSingleNode("//tr[1]");
            if (tr != null)
            {
              var tds = tr.SelectNodes("td");
              if (tds != null)
                foreach (var td in tds)
                  td.Name = "th";
            }
          }
          else
          {
            var th = doc.DocumentNode.SelectNodes("//th");
            if (th != null)
              foreach (var h in th)
                h.Name = "td";
          }

          SetTableOuterHtml(System.Html.HtmlHelpers.OuterHtmlUpdated(doc.DocumentNode, false));
        }
      }
    }

    public string Caption
    {
      get
      {
        var captions = _element.GetElementsByTagName("caption");
        return captions.Count <= 0 ? null : captions[0].InnerText;
      }
      set
      {
        var captions = _element.GetElementsByTagName("caption");
        if (string.IsNullOrEmpty(value))
        {
          // An empty or null value removes only the first caption.
          if (captions.Count > 0)
            _editor.WebBrowser.RemoveElement(captions[0]);
        }
        else
        {
          // The DOM createCaption returns the table's existing caption or makes one. The fallback
          // below is used only when no matching HtmlElement is found for its result.
          var caption = _editor.FindElementByDomObject(_element.InvokeMember("createCaption"));
          if (caption != null)
          {
            caption.InnerText = value;
            return;
          }
          // Just in case the caption element already exists.
          if (captions.Count > 0)
            caption = captions[0];
          else
          {
            caption = _element.Document.CreateElement("caption");
            // AfterBegin makes the new caption the first child of the table.
            _element.InsertAdjacentElement(HtmlElementInsertionOrientation.AfterBegin, caption);
          }
          caption.InnerText = value;
        }
      }
    }

    public BorderManager Border { get; private set; }

    public void InsertRow(int index = -1)
    {
      // insertRow doesn't automatically create cells, so we have to do that programatically.
      var row = _editor.FindElementByDomObject(_element.InvokeMember("insertRow", index));
      if (row != null)
      {
        var cellCount = 5; // We need something to start with, so we chose 5.
        var trs = _element.GetElementsByTagName("tr");
        if (trs.Count > 0)
        {
          // The new row copies the cell count of the first row, th and td together: a first row
          // with 1 th and 3 td cells gives 4 new cells.
          cellCount = trs[0].GetElementsByTagName("td").Count + trs[0].GetElementsByTagName("th").Count;
          if (cellCount == 0)
            cellCount = 5; // Fallback since a tr without any cells would be silly.
        }
        for (var i = 0; i < cellCount; i++)
          row.InvokeMember("insertCell", i);
      }
    }

    public void InsertColumn(int index = -1)
    {
      var trs = _element.GetElementsByTagName("tr");
      // Each row gets one cell at the same index, and the default -1 appends it at the end of
      // every row.
      for (var i = 0; i < trs.Count; i++)
        trs[i].InvokeMember("insertCell", index);
    }

    public void DeleteRow(int index)
    {
      _element.InvokeMember("deleteRow", index);
    }

    public void DeleteColumn(int index)
    {
      var trs = _element.GetElementsByTagName("tr");
      foreach (HtmlElement tr in trs)
        tr.InvokeMember("deleteCell", index);
    }

    /// <summary>
    /// Deletes table structure, including table, row, and cell elements from the DOM leaving only the content (if any) without the structure.
    /// </summary>
    public void DeleteWithoutContent()
    {
      var sb = new StringBuilder(_element.InnerHtml.Length);

      HtmlElementCollection trs = _element.GetElementsByTagName("tr");
      foreach (HtmlElement tr in trs)
      {
        var tds = new List<HtmlElement>();

        // Header cells are collected before data cells, so in a row mixing both, th content comes
        // first whatever the column order.
        HtmlElementCollection thCells = tr.GetElementsByTagName("th");
        foreach (HtmlElement th in thCells)
          tds.Add(th);

        HtmlElementCollection tdCells = tr.GetElementsByTagName("td");
        foreach (HtmlElement td in tdCells)
          tds.Add(td);

        // Empty cells add nothing, and each other cell's markup is followed by a line break. A
        // table with no content therefore leaves an empty string, and SetTableOuterHtml puts an
        // empty div in its place.
        foreach (HtmlElement td in tds)
          if (!string.IsNullOrEmpty(td.InnerHtml))
          {
            sb.Append(td.InnerHtml);
            sb.AppendLine("<br />");
          }
      }

      SetTableOuterHtml(sb.ToString());
      OnDeleteElement();
    }

    private void SetTableOuterHtml(string outerHtml)
    {
      var parent = _element.Document.CreateElement("div");
      parent.InnerHtml = outerHtml;
      // A single root element holding all the markup is used as it is; anything else, text beside
      // an element included, stays wrapped in the div so one element can still replace the table.
      HtmlElement newelement = parent.Children.Count == 1 && parent.InnerHtml == parent.Children[0].OuterHtml ? parent.Children[0] : parent;
      _editor.WebBrowser.ReplaceElement(_element, newelement);
      // Reassigning _element keeps later calls on the element that replaced the table.
      _element = newelement;
    }
  }
}
