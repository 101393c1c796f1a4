/*
 * Sanitizes HTML, with extra handling for markup produced by Word, by editing an HtmlAgilityPack
 * document in place. Clean runs three passes in a fixed order. The first removes disallowed
 * conditional comments and turns VML images into img elements. The second copies local image files
 * into ImagePath when that path is set. The last walks the tree recursively, folding Word list
 * paragraphs into ul elements and applying the tag, attribute and style allowlists. The allowlists
 * are built once in the constructor and shared by every call. DisableFontSizes edits the style
 * list, so it changes the result of later Clean calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace System.Html
{
    /// <summary>
    /// The html cleaner.
    /// </summary>
    internal class HtmlCleaner
    {
        /// <summary>
        /// The _conditional comment regex.
        /// </summary>
        private readonly Regex _conditionalCommentRegex;

        /// <summary>
        /// The _valid attributes.
        /// </summary>
        private readonly List<string> _validAttributes;

        /// <summary>
        /// The _valid styles.
        /// </summary>
        private readonly List<string> _validStyles;

        /// <summary>
        /// The _valid tags.
        /// </summary>
        private readonly List<string> _validTags;

        /// <summary>
        /// The _word list level regex.
        /// </summary>
        private readonly Regex _wordListLevelRegex;

        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlCleaner"/> class.
        /// </summary>
        public HtmlCleaner()
        {
            // Images are copied into the system temp folder unless ImagePath is changed; setting
            // it to null makes Clean skip the image pass.
            ImagePath = System.IO.Path.GetTempPath();

            // Names are matched exactly and case-sensitively in ProcessElements. A node whose name
            // is not listed is unwrapped, or dropped with its content if it is style or script.
            _validTags = new List<string>
                             {
                                 // Document level
                                 "html", 
                                 "head", 
                                 "meta", 
                                 "link", 

                                 // Sections
                                 "body",

                                 // Text
                                 "p", 
                                 "a", 
                                 "em", 
                                 "strong", 
                                 "b", 
                                 "i", 
                                 "u", 
                                 "strike", 
                                 "cite",
                                 "code", 

                                 // List
                                 "ul", 
                                 "ol", 
                                 "li", 
                                 "dl", 
                                 "dt", 
                                 "dd", 

                                 // Media
                                 "img", 

                                 // Tables
                                 "table", 
                                 "tbody", 
                                 "thead", 
                                 "tr", 
                                 "td", 
                                 "th", 

                                 // Other
                                 "h1", 
                                 "h2", 
                                 "h3", 
                                 "h4", 
                                 "h5", 
                                 "h6", 
                                 "blockquote", 
                                 "hr", 
                                 "span", 
                                 "br", 
                                 "font", 
                                 "sup", 
                                 "sub", 
                                 "div", 
                                 "strong", 
                                 "em",
                                 "pre", 
                                 "kbd", 
                                 "var", 
                                 "acronym", 
                                 "q", 
                                 "dfn", 
                                 "samp", 
                                 "font", 
                             };

            // Any attribute not listed is stripped. Style is instead filtered declaration by
            // declaration, and href, src and cite stay only while they carry no script scheme.
            _validAttributes = new List<string>
                                   {
                                       "style", 
                                       "href", 
                                       "src", 
                                       "cite", 
                                       "title", 
                                       "alt", 
                                       "size", 
                                       "width", 
                                       "height", 
                                       "name", 

                                       // Table
                                       "border",

                                       // Meta 
                                       "content", 
                                       "charset", 

                                       // Link 
                                       "rel", 
                                       "target", 
                                   };

            // Entries ending in '*' are prefixes, so 'border*' keeps border, border-left,
            // border-top-color and so on. The list is mutable so DisableFontSizes can add or drop
            // 'font-size'.
            _validStyles = new List<string>
                               {
                                   // Font styles
                                   "font-size",
                                   "font-style",
                                   "font-weight",
                                   "color",

                                   // Text Styles
                                   "text-align",

                                   // Background
                                   "background*",

                                   // Borders
                                   "border*",

                                   // Other
                                   "clear", 
                               };

            // Finds Word's list marker inside a style attribute: 'mso-list:l0 level2 lfo1' gives
            // group 1 = '0' and group 2 = '2'. Only group 2, the nesting level, is read.
            _wordListLevelRegex = new Regex(
                "mso-list:l(\\d+) level(\\d+)", RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // Group 1 is the text between '[' and the first ']', so '<!--[if !vml]-->' yields 'if
            // !vml' and '<![endif]-->' yields 'endif'. The dashes are optional, so both forms
            // match.
            _conditionalCommentRegex = new Regex("<!-?-?\\[(.*?)]-?-?>");
        }

        /// <summary>
        /// Gets or sets a value indicating whether DisableFontSizes.
        /// </summary>
        public bool DisableFontSizes
        {
            get
            {
                // Font sizes count as disabled exactly when 'font-size' is missing from the style
                // allowlist.
                return !_validStyles.Contains("font-size");
            }

            set
            {
                // Ignoring a no-op assignment keeps the list to one 'font-size' entry. A duplicate
                // would survive a single Remove call and leave sizes enabled.
                if (value == DisableFontSizes)
                {
                    return;
                }

                if (value)
                {
                    _validStyles.Remove("font-size");
                }
                else
                {
                    _validStyles.Add("font-size");
                }
            }
        }

        /// <summary>
        /// Gets or sets the image path.
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// Gets or sets the relative path.
        /// </summary>
        public string RelativePath { get; set; }

        #region Clean

        /// <summary>
        /// Cleans the specified HTML.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <returns>The cleaned HTML.</returns>
        public string Clean(string html)
        {
            // The string overload passes the input and the Clean method group to
            // HtmlHelpers.ProcessStringHtml, which returns the result.
            return HtmlHelpers.ProcessStringHtml(html, Clean);
        }

        /// <summary>
        /// Cleans the specified document.
        /// </summary>
        /// <param name="doc">The document.</param>
        public void Clean(HtmlDocument doc)
        {
            // The Word pass must come first. It renames v:imagedata to img, so the image pass sees
            // those images and the element pass keeps them instead of unwrapping an unlisted tag.
            ProcessWordHtml(doc);

            if (ImagePath != null)
            {
                ProcessImages(doc);
            }

            // Starts at the document node's children; ProcessElements recurses into every element
            // it keeps.
            ProcessElements(doc.DocumentNode.ChildNodes);
        }

        #endregion

        #region ProcessWordHtml

        /// <summary>
        /// Processes the word html.
        /// </summary>
        /// <param name="doc">The document.</param>
        private void ProcessWordHtml(HtmlDocument doc)
        {
            // A conditional comment is kept only when its condition equals one of these strings
            // exactly and case-sensitively; any other condition is removed with its content.
            var allowedConditionalComments = new List<string>
                                                 {
                                                     "if !vml", // Allowed conditional comments
                                                     "if !msEquation", // Word 2007 math
                                                 };


            // Clean conditional comments
            HtmlNodeCollection comments = doc.DocumentNode.SelectNodes("//comment()");
            // SelectNodes returns null, not an empty collection, when nothing matches.
            if (comments != null)
            {
                // The collection is a snapshot, so comments already detached by an earlier sweep
                // are still visited here.
                foreach (HtmlCommentNode comment in comments)
                {
                    Match match = _conditionalCommentRegex.Match(comment.Comment);
                    if (match.Success)
                    {
                        // remove if comment don't contain allowed comment
                        if (!allowedConditionalComments.Contains(match.Groups[1].Value))
                        {
                            // Removes the opening comment and every following sibling up to the
                            // comment holding 'endif', so the markup between them goes too.
                            RemoveConditionalComment(comment);
                        }
                    }
                    else
                    {
                        // Remove all other comments
                        comment.Remove();
                    }
                }
            }

            // Word generated VML images
            foreach (HtmlNode image in doc.DocumentNode.Descendants("v:imagedata"))
            {
                // Renaming in place keeps the element's attributes, including src, so the image
                // pass can pick it up.
                image.Name = "img";

                // Get o:title instead of src
                if (image.Attributes["o:title"] != null)
                {
                    // The o:title text survives as alt, since o:title itself is not on the
                    // attribute allowlist and would be stripped later.
                    image.Attributes["o:title"].Name = "alt";
                }
            }
        }

        /// <summary>
        /// Removes the conditional comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        private void RemoveConditionalComment(HtmlCommentNode comment)
        {
            // A comment with no parent has no siblings to sweep.
            if (comment.ParentNode == null)
            {
                return;
            }

            HtmlNodeCollection nodes = comment.ParentNode.ChildNodes;

            // Get all child nodes until the condition comment ends
            int index = nodes.IndexOf(comment);
            // index never advances, because each Remove shifts the next sibling into the same
            // slot. Without an endif comment, the sweep runs to the end of the parent's children.
            while (index < nodes.Count)
            {
                HtmlNode node = nodes[index];

                // Remove node
                node.Remove();

                // The opening comment is checked as well. A single comment that already contains
                // its own '[endif]' therefore removes only itself.
                if (node is HtmlCommentNode)
                {
                    MatchCollection matches = _conditionalCommentRegex.Matches(((HtmlCommentNode)node).Comment);

                    foreach (Match match in matches)
                    {
                        // Matches scans the whole comment text, so an endif anywhere in it ends
                        // the sweep.
                        if (match.Groups[1].Value == "endif")
                        {
                            return; // Comment end
                        }
                    }
                }
            }
        }

        #endregion

        #region ProcessImages

        /// <summary>
        /// Processes the images.
        /// </summary>
        /// <param name="document">The document.</param>
        private void ProcessImages(HtmlDocument document)
        {
            // Only img elements that already have a src are handled, including the renamed
            // v:imagedata nodes.
            HtmlNodeCollection images = document.DocumentNode.SelectNodes("//img[@src]");
            if (images != null)
            {
                foreach (HtmlNode img in images)
                {
                    try
                    {
                        string src = img.Attributes["src"].Value;

                        // Convert URI to path
                        if (src.StartsWith("file:///", StringComparison.CurrentCultureIgnoreCase))
                        {
                            src = Uri.UnescapeDataString(src.Substring(System.IO.Path.DirectorySeparatorChar == '/' ? 7 : 8));
                        }
                        else if (src.StartsWith("file://", StringComparison.CurrentCultureIgnoreCase))
                        {
                            src = Uri.UnescapeDataString(src.Substring(7));
                        }

                        // Copy image to temp image path
                        if (!String.IsNullOrEmpty(src))
                        {
                            // Check relative path
                            if (RelativePath != null && !System.IO.File.Exists(src))
                            {
                                // A path that does not exist as given is retried under
                                // RelativePath, e.g. 'img/a.png' with RelativePath '/docs' becomes
                                // '/docs/img/a.png'.
                                src = System.IO.Path.Combine(RelativePath, src);
                            }

                            // Not found!
                            if (!System.IO.File.Exists(src))
                            {
                                // Missing files leave src unchanged, as do web URLs, which never
                                // pass File.Exists.
                                continue;
                            }

                            // The copy's name comes from HtmlHelpers.FindEmptyPath under
                            // ImagePath, using the 'HtmlImg' prefix and the source's extension.
                            string newImageSrc = HtmlHelpers.FindEmptyPath(ImagePath, "HtmlImg", System.IO.Path.GetExtension(src));
                            // File.Copy without overwrite throws if the target exists. The empty
                            // catch then moves on, and this image's src is left as it was.
                            System.IO.File.Copy(src, newImageSrc);

                            // Points the element at the copy rather than at the source file.
                            img.Attributes["src"].Value = "file://" + newImageSrc;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion

        #region ProcessElements

        /// <summary>
        /// Processes the elements.
        /// </summary>
        /// <param name="htmlNodeCollection">The HTML node collection.</param>
        private void ProcessElements(HtmlNodeCollection htmlNodeCollection)
        {
            // An index loop is used because elements are removed, unwrapped or moved into lists
            // during the walk, and each such change adjusts i.
            for (int i = 0; i < htmlNodeCollection.Count; i++)
            {
                HtmlNode currentElement = htmlNodeCollection[i];

                // Skip text elements
                if (currentElement is HtmlTextNode)
                {
                    // Text is kept as is; only elements and comment nodes go through the checks
                    // below.
                    continue;
                }

                // WordList
                if (currentElement.Attributes["style"] != null &&
                    _wordListLevelRegex.Match(currentElement.Attributes["style"].Value).Success)
                {
                    // ProcessWordList either inserts a new list where the element was, leaving
                    // Count unchanged, or appends the element to an earlier list, which lowers
                    // Count by one.
                    int count = htmlNodeCollection.Count;
                    ProcessWordList(currentElement, htmlNodeCollection);
                    // Appended to an earlier list, the element left its slot to the next sibling.
                    if (htmlNodeCollection.Count < count)
                    {
                        i--;
                    }
                }

                bool removeElement = true;
                // Comment nodes and unlisted elements skip this block, so removeElement stays true
                // for them.
                if (_validTags.Contains(currentElement.Name))
                {
                    if (currentElement.Attributes.Count > 0)
                    {
                        ProcessElementAttributes(currentElement);
                    }

                    // Attributes are filtered first. A <span style="mso-bidi-font-size:11pt">
                    // loses its only attribute and is unwrapped, while a span keeping 'color:red'
                    // stays.
                    removeElement = currentElement.Name == "span" && currentElement.Attributes.Count == 0;
                }

                if (removeElement)
                {
                    // Not allowed tag!
                    if (currentElement.Name == "style" || currentElement.Name == "script")
                    {
                        // Style and script elements are dropped with their content. Any other
                        // rejected node goes to HtmlHelpers.ReplaceByChilds.
                        currentElement.Remove();
                    }
                    else
                    {
                        // MSWord XML
                        HtmlHelpers.ReplaceByChilds(currentElement);
                    }

                    i--; // i is new item on this index
                    continue; // Skip
                }

                // Recursive
                if (currentElement.ChildNodes.Count > 0)
                {
                    // Recursion follows the filtering of this element's own attributes, so the
                    // walk is depth-first from the top.
                    ProcessElements(currentElement.ChildNodes);
                }
            }
        }

        /// <summary>
        /// Processes the word list.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        /// <param name="htmlNodeCollection">The HTML node collection.</param>
        private void ProcessWordList(HtmlNode currentElement, HtmlNodeCollection htmlNodeCollection)
        {
            // The caller has already matched this style, so this early return only matters for
            // other callers.
            Match listMatch = _wordListLevelRegex.Match(currentElement.Attributes["style"].Value);
            if (!listMatch.Success)
            {
                return;
            }

            // Get list level
            int listLevel = int.Parse(listMatch.Groups[2].Value);
            // Fixed to 'ul', so every Word list item lands in a bulleted list and only an existing
            // ul can be joined.
            string listType = "ul";

            // The slot is recorded before the element is removed, so a new list can take the same
            // place.
            int nodeListIndex = htmlNodeCollection.IndexOf(currentElement);

            // Wrap in li if not supplied
            HtmlNode listElement;
            // A paragraph becomes the li itself and keeps its attributes and children; any other
            // element is wrapped in a fresh li.
            if (currentElement.Name == "p")
            {
                currentElement.Name = "li";

                listElement = currentElement;
            }
            else
            {
                listElement = HtmlNode.CreateNode("<li>");
                listElement.ChildNodes.Add(currentElement);
            }

            // Remove element from nodesCollection
            htmlNodeCollection.Remove(currentElement);

            // Search for recent list-type
            HtmlNode previousListElement = null;
            int index;
            // Walks backwards from the slot before the removed element, skipping text nodes, and
            // stops at the nearest element sibling; only that one is examined.
            for (index = nodeListIndex - 1; index >= 0 && previousListElement == null; index--)
            {
                if (!(htmlNodeCollection[index] is HtmlTextNode))
                {
                    previousListElement = htmlNodeCollection[index];
                }
            }

            HtmlNode listContainer;

            // Append level 1 list to previous list
            if (previousListElement == null || previousListElement.Name != listType)
            {
                // Create new list
                listContainer = HtmlNode.CreateNode("<" + listType + ">");
                // Inserting at the old slot restores the sibling Count, which is how
                // ProcessElements tells this case from an append. The level is ignored here, so a
                // level 3 item with no list before it gets a flat ul.
                htmlNodeCollection.Insert(nodeListIndex, listContainer);
            }
            else
            {
                listContainer = previousListElement;
                // Descends listLevel - 1 times, each time into the list nested in the current
                // list's last child. For level 3, it goes into the last li's ul, then into that
                // list's last li and its ul, creating each ul that is missing.
                for (int level = 1; listLevel != level; level++)
                {
                    // Find child list
                    if (listContainer.ChildNodes.Count == 0)
                    {
                        // An empty list gets a placeholder li so there is an item to nest under.
                        listContainer.ChildNodes.Add(HtmlNode.CreateNode("<li>"));
                    }

                    HtmlNode listItem = listContainer.ChildNodes[listContainer.ChildNodes.Count - 1];
                    if (listItem != null)
                    {
                        HtmlNode childList = listItem.Element(listType);
                        if (childList != null)
                        {
                            listContainer = childList;
                        }
                        else
                        {
                            // Insert new child list
                            listContainer = HtmlNode.CreateNode("<" + listType + ">");
                            listItem.ChildNodes.Add(listContainer);
                        }
                    }
                }
            }

            // Append list-item to list
            listContainer.ChildNodes.Add(listElement);
        }

        #endregion

        #region ProcessElementAttribute

        /// <summary>
        /// Processes the element atributes.
        /// </summary>
        /// <param name="element">The element to process.</param>
        private void ProcessElementAttributes(HtmlNode element)
        {
            // The i-- after each removal keeps the next attribute, which shifts into slot i, from
            // being skipped.
            for (int i = 0; i < element.Attributes.Count; i++)
            {
                HtmlAttribute attribute = element.Attributes[i];

                bool remove = false;
                if (attribute.Name == "style")
                {
                    // The style is cut down to allowed declarations and dropped when none remain.
                    attribute.Value = ProcessElementStyle(attribute.Value);
                    remove = String.IsNullOrEmpty(attribute.Value);
                }
                else if (!_validAttributes.Contains(attribute.Name))
                {
                    // Needs to be removed?
                    remove = true;
                }
                else if ((attribute.Name == "href" || attribute.Name == "src" || attribute.Name == "cite") && HasScriptScheme(attribute.Value))
                {
                    // Script URLs are not allowed in links
                    remove = true;
                }

                if (remove)
                {
                    element.Attributes.Remove(attribute);
                    i--;
                }
            }
        }

        /// <summary>
        /// Determines whether the URL uses a script scheme.
        /// </summary>
        /// <param name="value">The URL value.</param>
        /// <returns>True if the URL uses a script scheme.</returns>
        private static bool HasScriptScheme(string value)
        {
            // Null or empty values are not treated as scripts.
            if (String.IsNullOrEmpty(value))
            {
                return false;
            }

            // Entities are decoded and every character at or below a space is dropped before
            // comparing. "java&#x09;Script:x" becomes "javascript:x" and is rejected.
            string url = new string(HtmlEntity.DeEntitize(value).Where(c => c > ' ').ToArray()).ToLowerInvariant();
            // Only these two prefixes are rejected, compared ordinally against the lowered,
            // space-stripped string.
            return url.StartsWith("javascript:", StringComparison.Ordinal) || url.StartsWith("vbscript:", StringComparison.Ordinal);
        }

        /// <summary>
        /// Processes the element style.
        /// </summary>
        /// <param name="style">The style to process.</param>
        /// <returns>The processed style.</returns>
        private string ProcessElementStyle(string style)
        {
            var newStyle = new System.Text.StringBuilder();

            // 'color: red; mso-fareast-font-family:x; Border-Top:1px' traces to 'color: red;
            // Border-Top:1px;'. The middle declaration is not allowed, and the last keeps its
            // original case and leading space.
            string[] styles = style.Split(';');
            foreach (string s in styles)
            {
                int colon = s.IndexOf(':');
                // Pieces with no colon (-1) or with a name of zero or one character are dropped,
                // including the empty piece after a trailing ';'.
                if (colon <= 1)
                {
                    continue;
                }

                // The name is trimmed and lower-cased for comparison only; the declaration is
                // appended in its original text.
                var name = s.Substring(0, colon).Trim().ToLower();

                // Wildcard style
                foreach (string validStyle in _validStyles)
                {
                    // Plain entries must equal the name. Entries ending in '*' match any name that
                    // starts with the part before the '*'.
                    if (validStyle == name || (validStyle.EndsWith("*") && name.StartsWith(validStyle.Substring(0, validStyle.Length - 1))))
                    {
                        newStyle.Append(s + ";");
                        // The break keeps a declaration that matches two entries from being
                        // appended twice.
                        break;
                    }
                }
            }

            // An empty result makes ProcessElementAttributes remove the style attribute.
            return newStyle.ToString();
        }

        #endregion
    }
}
