/*
 * Holds one cheat sheet being edited: two HTML content parts, title, tags, classification
 * references, page layout settings and a string metadata map, and tracks whether it has unsaved
 * changes. Most property setters raise PropertyChanged only when the value really differs, and
 * each such change goes through NotifyPropertyChanged, which clears IsSaved. Save hands the
 * document to a format writer chosen by DocumentFormat and then sets IsSaved. The static Load
 * picks a reader by file extension and sets IsSaved afterwards, which clears any unsaved flag left
 * by filling the document. The metadata map carries extra strings that the upload code compares
 * between versions.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Html;

namespace Chuletas
{
    /// <summary> Handles a chuleta document </summary>
    internal class Document : INotifyPropertyChanged, IDisposable
    {
        #region Fields ---------------------------------

        /// <summary>
        /// Raw HTML of the two content parts; the Text property joins them.
        /// </summary>
        private string _text1;
        private string _text2;
        private string _title;

        private Web.WebCourse _course;
        private Web.WebLanguage _language;
        private Web.WebSubject _subject;

        /// <summary>
        /// Created once in the constructor and never replaced, so Metadata always hands out the
        /// same dictionary instance.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> _metadata;

        private Color _backColor;
        private bool _contourBox;
        private bool _doubleSide;
        private bool _fixedSize;
        /// <summary>
        /// Starts false for a new document, is set true by Save and Load, and is cleared by any
        /// real change routed through NotifyPropertyChanged.
        /// </summary>
        private bool _saved;

        private SizeF _size;
        private SizeUnit _sizeUnit;
        /// <summary>
        /// Null is a distinct state from any number; the Spacing setter counts a switch between
        /// null and a value as a change.
        /// </summary>
        private float? _spacing;
        private Style _style;
        private string _tags;
        private Template _template;

        private float _zoom;

        #endregion

        #region Constructors ---------------------------

        /// <summary> Initializes a new instance of the Document class </summary>
        public Document()
        {
            // initial document state
            _contourBox = true;
            // Fields are assigned directly rather than through the properties, so no
            // PropertyChanged is raised here and IsSaved stays false for a new document.
            _zoom = .5f;
            _spacing = 1f;
            _backColor = Color.White;

            // The first entry of DocumentSize.Available is the default page size, read in the
            // centimetre unit set on the next line.
            _size = DocumentSize.Available[0].Size;
            _sizeUnit = SizeUnit.GetByCssName("cm");

            // No template by default; assigning one later switches the unit to pixels and
            // overrides the size.
            _template = null;
            _style = Style.GetByName("Xuletas");
            _metadata = new System.Collections.Generic.Dictionary<string, string>();
        }

        #endregion

        #region Properties -----------------------------

        /// <summary> Gets or sets the title of the document </summary>
        public string Title
        {
            get { return _title; }
            // SameString treats null and empty as equal, so changing Title from null to empty
            // neither notifies nor marks the document unsaved.
            set { if (!SameString(_title, value)) { _title = value; NotifyPropertyChanged("Title"); } }
        }

        /// <summary> Gets or sets the document first content </summary>
        public string Text1
        {
            get { return _text1; }
            // While the document is unsaved, every assignment notifies, even with identical text.
            // Once saved, an assignment that HtmlUtilities.SameText considers equal still stores
            // the new string but stays silent, so equivalent HTML does not mark the document
            // changed.
            set { if (!IsSaved || !HtmlUtilities.SameText(value, _text1)) { _text1 = value; NotifyPropertyChanged("Text1"); } else { _text1 = value; } }
        }

        /// <summary> Gets or sets the document second content </summary>
        public string Text2
        {
            get { return _text2; }
            set { if (!IsSaved || !HtmlUtilities.SameText(value, _text2)) { _text2 = value; NotifyPropertyChanged("Text2"); } else { _text2 = value; } }
        }

        /// <summary> Gets or sets the document's tags </summary>
        public string Tags
        {
            get { return _tags; }
            set { if (!SameString(_tags, value)) { _tags = value; NotifyPropertyChanged("Tags"); } }
        }

        /// <summary> Gets or sets the document subject </summary>
        public Web.WebSubject Subject
        {
            get { return _subject; }
            // Compared by reference, not by value: assigning an equal but distinct object counts
            // as a change and clears IsSaved.
            set { if (!object.ReferenceEquals(_subject, value)) { _subject = value; NotifyPropertyChanged("Subject"); } }
        }

        /// <summary> Gets or sets the document course </summary>
        public Web.WebCourse Course
        {
            get { return _course; }
            set { if (!object.ReferenceEquals(_course, value)) { _course = value; NotifyPropertyChanged("Course"); } }
        }

        /// <summary> Gets or sets the document language </summary>
        public Web.WebLanguage Language
        {
            get { return _language; }
            set { if (!object.ReferenceEquals(_language, value)) { _language = value; NotifyPropertyChanged("Language"); } }
        }

        public SizeF Size
        {
            get { return _size; }
            set { if (_size != value) { _size = value; NotifyPropertyChanged("Size"); } }
        }
        public SizeUnit SizeUnit
        {
            get { return _sizeUnit; }
            set { if (!object.ReferenceEquals(_sizeUnit, value)) { _sizeUnit = value; NotifyPropertyChanged("SizeUnit"); } }
        }
        public bool ContourBox
        {
            get { return _contourBox; }
            set { if (_contourBox != value) { _contourBox = value; NotifyPropertyChanged("ContourBox"); } }
        }
        public bool DoubleSide
        {
            get { return _doubleSide; }
            set { if (_doubleSide != value) { _doubleSide = value; NotifyPropertyChanged("DoubleSide"); } }
        }
        public bool FixedSize
        {
            get { return _fixedSize; }
            set { if (_fixedSize != value) { _fixedSize = value; NotifyPropertyChanged("FixedSize"); } }
        }
        public float Zoom
        {
            get { return _zoom; }
            set { if (_zoom != value) { _zoom = value; NotifyPropertyChanged("Zoom"); } }
        }
        public float? Spacing
        {
            get { return _spacing; }
            // Notifies when the value differs or when exactly one side is null; for example going
            // from 1f to null raises Spacing and clears IsSaved.
            set { if ((_spacing != value) || (_spacing.HasValue != value.HasValue)) { _spacing = value; NotifyPropertyChanged("Spacing"); } }
        }

        /// <summary> Gets or sets the background color of sheet </summary>
        public Color BackColor
        {
            get { return _backColor; }
            set { if (_backColor != value) { _backColor = value; NotifyPropertyChanged("BackColor"); } }
        }
        public Template Template
        {
            get { return _template; }
            set
            {
                // Re-assigning the same template does nothing, so LoadComponents is not run a
                // second time.
                if (!object.ReferenceEquals(_template, value))
                {
                    if (value != null)
                    {
                        // Components are loaded before ImageSize is read below.
                        value.LoadComponents();

                        // These go through the public setters, so each one that actually changes
                        // raises its own notification and clears IsSaved before Template itself is
                        // notified.
                        SizeUnit = SizeUnit.GetByCssName("px"); // overwrites default value
                        Size = value.ImageSize;

                        FixedSize = true;
                        ContourBox = true;
                    }

                    // Assigning null only clears the reference; unit, size, FixedSize and
                    // ContourBox keep the values the previous template set.
                    _template = value;
                    NotifyPropertyChanged("Template");
                }
            }
        }
        public Style Style
        {
            get { return _style; }
            set { if (!object.ReferenceEquals(_style, value)) { _style = value; NotifyPropertyChanged("Style"); } }
        }

        /// <summary> Gets the whole text, the both parts and an separator </summary>
        public string Text
        {
            get
            {
                // A part that HtmlUtilities.HasText rejects is left out entirely, so no separator
                // is added next to an empty part.
                bool hasText1 = HtmlUtilities.HasText(this.Text1);
                bool hasText2 = HtmlUtilities.HasText(this.Text2);

                if (hasText1)
                {
                    if (hasText2)
                    {
                        // The extra 12 in the capacity is the separator: two '<br />' of six
                        // characters each.
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(this.Text1.Length + this.Text2.Length + 12);
                        sb.Append(this.Text1); sb.Append("<br /><br />"); sb.Append(this.Text2);
                        return sb.ToString();
                    }
                    return this.Text1;
                }
                else if (hasText2) { return this.Text2; }
                else { return string.Empty; }
            }
        }

        /// <summary>
        /// Returns the live dictionary; edits made through it raise no PropertyChanged and leave
        /// IsSaved untouched.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, string> Metadata 
        {
            get { return _metadata; }
        }

        #endregion

        #region User interface properties --------------

        /// <summary> Determines if the current document has been saved </summary>
        public bool IsSaved
        {
            get { return _saved; }
            // Passes realChange false so that notifying about IsSaved does not call back into this
            // setter and reset the flag.
            set { if (_saved != value) { _saved = value; NotifyPropertyChanged("IsSaved", false); } }
        }

        /// <summary>
        /// Plain auto-properties: setting them raises no notification and does not affect IsSaved.
        /// </summary>
        public bool? UserWantUpload { get; set; }

        /// <summary>
        /// Assigned only by Save and Load, and only for the native Cht format; other formats leave
        /// it null.
        /// </summary>
        public string Path { get; private set; }

        #endregion

        #region Events ---------------------------------

        /// <summary> Occurs when some property of this instance is changed </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> Occurs when the document has been saved </summary>
        public event EventHandler<EventArgs<string>> Saved;

        /// <summary> Occurs when the editor has been closed </summary>
        public event EventHandler Disposed;

        #endregion

        #region Methods --------------------------------

        /// <summary> Performs tasks associated with freeing, releasing or resetting unmanaged resources </summary>
        public void Dispose()
        {
            // Only raises Disposed; nothing is released here.
            if (this.Disposed != null) { this.Disposed(this, EventArgs.Empty); }
        }

        public bool ContainsMetadata(string name)
        {
            return _metadata.ContainsKey(name);
        }

        /// <summary>
        /// Returns null for a missing name, so a missing entry looks the same as one stored as
        /// null; ContainsMetadata tells them apart.
        /// </summary>
        public string GetMetaData(string name)
        {
            if (!_metadata.ContainsKey(name)) { return null; }
            return _metadata[name];
        }

        /// <summary>
        /// Adds a new entry or overwrites an existing one; neither raises a notification nor
        /// affects IsSaved.
        /// </summary>
        public void SetMetaData(string name, string value)
        {
            if (_metadata.ContainsKey(name)) { _metadata[name] = value; }
            else { _metadata.Add(name, value); }
        }

        /// <summary> Saves the document in a specified file </summary>
        public void Save(string path, DocumentFormat format)
        {
            // Cleared first so Path only ever points at a file in the native Cht format; a Word,
            // PDF or HTML export leaves it null.
            Path = null;
            switch (format)
            {
                case DocumentFormat.Cht:
                    FormatCht.Save(this, path);
                    Path = path;
                    break;
                case DocumentFormat.Word:
                    FormatWord.Save(this, path);
                    break;
                case DocumentFormat.Pdf:
                    FormatPdf.Save(this, path);
                    break;
                case DocumentFormat.Html:
                    FormatHtml.Save(this, path, false, true);
                    break;
                case DocumentFormat.StyledHtml:
                    FormatHtml.Save(this, path, true, true);
                    break;
            }

            // Reached only if the writer returned without throwing; a failed save leaves IsSaved
            // unchanged and does not raise Saved.
            this.IsSaved = true;
            if (Saved != null) { Saved(this, new EventArgs<string>(path)); }
        }

        /// <summary> Load a document based in a file </summary>
        public static Document Load(string path)
        {
            // Lower-casing makes the match case-insensitive, e.g. 'Notes.DOCX' goes to FormatWord.
            string fileExtension = System.IO.Path.GetExtension(path).ToLower();
            Document result;

            switch (fileExtension)
            {
                case ".rtf": result = FormatRtf.Load(path); break;
                case ".doc":
                case ".docx": result = FormatWord.Load(path); break;
                case ".htm":
                case ".html": result = FormatHtml.Load(path); break;
                // Any other extension, including none, is read as the native format, and only in
                // this case is Path remembered.
                default:
                    result = FormatCht.Load(path);
                    result.Path = path;
                    break;
            }
            // Marks the loaded document as unchanged after the reader has filled it, whatever
            // notifications that filling raised.
            result.IsSaved = true;

            return result;
        }

        /// <summary> Raises the System.ComponentModel.INotifyPropertyChanged.PropertyChanged event </summary>
        private void NotifyPropertyChanged(string propertyName, bool realChange = true)
        {
            // A real change clears IsSaved first, which raises its own IsSaved notification before
            // this property's one.
            if (realChange) { this.IsSaved = false; }
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        public void NotifyAllPropertiesChanged()
        {
            // GetType returns the runtime type, so a subclass's extra public properties are
            // included as well.
            PropertyInfo[] props = this.GetType().GetProperties();
            foreach (PropertyInfo pi in props)
            {
                // Read-only properties such as Text are skipped, and realChange false keeps
                // IsSaved as it is, so bound views refresh without marking the document changed.
                if (!pi.CanWrite) { continue; }
                NotifyPropertyChanged(pi.Name, false);
            }
        }

        #endregion

        #region Auxiliary methods ----------------------

        /// <summary>
        /// Builds a multi-line summary; missing references print as 'Null' and the two texts appear
        /// as their raw HTML fields.
        /// </summary>
        public override string ToString()
        {
            return String.Format("-- Main info" +
                "\r\nTitle: {0}" +
                "\r\nSubject: {1}" +
                "\r\nCourse: {2}" +
                "\r\nLanguage: {3}" +
                "\r\n" +
                "\r\n-- Presentation" +
                "\r\nSize: {4}" +
                "\r\nSizeUnit: {5} " +
                "\r\nStyle: {6} " +
                "\r\n" +
                "\r\n-- Content" +
                "\r\nText1: {7}" +
                "\r\nText2: {8}",
                Title, Subject == null ? "Null" : Subject.Name,
                Course == null ? "Null" : Course.Name,
                Language == null ? "Null" : Language.Name,
                Size,
                SizeUnit == null ? "Null" : SizeUnit.CssName,
                Style == null ? "Null" : Style.Name,
                _text1, _text2);
        }

        private static bool SameString(string strA, string strB)
        {
            // Null and empty count as equal; otherwise string.Compare does a culture-sensitive,
            // case-sensitive comparison, so 'a' and 'A' differ.
            if (string.IsNullOrEmpty(strA) && string.IsNullOrEmpty(strB)) { return true; }
            return string.Compare(strA, strB) == 0;
        }

        #endregion
    }
}
