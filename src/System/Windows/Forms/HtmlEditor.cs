/*
 * A Windows Forms editor control that holds one HTML body and shows it in one of three ways:
 * WYSIWYG in the browser, as raw source in a text box, or read-only with unknown words underlined.
 * The flags _htmlCodeEditor and _spellChecker decide where BodyHTML reads and writes the body. The
 * mode setters switch these flags in an order that carries the body from one view to the other.
 * Formatting commands go through EditableDocument and do nothing outside plain editable WYSIWYG.
 * Changes end in OnContentChanged, which raises ContentChanged and then UpdateUI.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Html;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Chuletas.UI;

namespace System.Windows.Forms
{
    /// <summary>Block format of the paragraphs under the selection.</summary>
    public enum ParagraphStyle
    {
        Normal,
        /// <summary>
        /// The underlying values 1 to 4 serve as heading levels: SelectionParagraphStyle reads h2
        /// as 2, Level2Title, and sends Level2Title back as &lt;h2&gt;.
        /// </summary>
        Level1Title,
        Level2Title,
        Level3Title,
        Level4Title
    }

    /// <summary>
    /// WYSIWYG HTML editor: a WebBrowserEx whose body is editable, plus a plain text box for the
    /// HTML code mode. Formatting, selection, find and clipboard commands go to the browser's
    /// live document (execCommand and the selection's text range); without one, content set and
    /// read through BodyHTML still round-trips, inserts go to the end of the body and undo keeps
    /// its own stack of bodies.
    /// </summary>
    public class HtmlEditor : UserControl
    {
        #region Atributos

        /// <summary>Points of the HTML font sizes 1 to 7.</summary>
        private static readonly int[] HtmlFontSizes = { 8, 10, 12, 14, 18, 24, 36 };
        /// <summary>
        /// Lower-case and with the dot, because InsertFiles compares them with the lower-cased
        /// extension of each dropped path.
        /// </summary>
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };

        private readonly WebBrowserEx _webBrowser;
        private readonly TextBox _codeBox;
        /// <summary>
        /// Whole previous bodies, used only while no live document exists and outside code mode.
        /// SetBody pushes onto _undo and clears _redo.
        /// </summary>
        private readonly Stack<string> _undo = new Stack<string>();
        private readonly Stack<string> _redo = new Stack<string>();
        /// <summary>
        /// Null when the document offers no undo service; the browser's Undo and Redo commands are
        /// used instead.
        /// </summary>
        private UndoManager _undoManager;
        private bool _htmlCodeEditor;
        private bool _spellChecker;
        /// <summary>
        /// The unmarked body while spell-check mode is on, since the browser then shows the marked
        /// copy; null otherwise.
        /// </summary>
        private string _spellBody;
        /// <summary>
        /// The read-only value as the user set it. Spell-check mode also makes the browser
        /// read-only, and leaving that mode restores this value.
        /// </summary>
        private bool _readOnly;
        /// <summary>
        /// True while the code box text is set from code, so its TextChanged handler raises no
        /// ContentChanged.
        /// </summary>
        private bool _updatingCode;
        /// <summary>
        /// Set by StartLivePreview and cleared by EndLivePreview; a non-null _previewRestore means
        /// a session is running.
        /// </summary>
        private object _previewState;
        private Action<object> _previewRestore;

        #endregion

        #region Eventos

        /// <summary>The caret, the selection or its format changed.</summary>
        public event EventHandler UpdateUI;

        /// <summary>The body changed (typing, paste, insert, side switch).</summary>
        public event EventHandler ContentChanged;

        public event EventHandler Printed;

        /// <summary>
        /// Raised with the operation at the start of a paste or drop, and with Operation.None at
        /// its end, even when it throws.
        /// </summary>
        internal event EventHandler<EventArgs<Operation>> DoingOperation;

        #endregion

        #region Constructores

        public HtmlEditor()
        {
            _webBrowser = new WebBrowserEx { Dock = DockStyle.Fill, ReadOnly = false };
            // The document handlers and undo support can be set up only once the browser reports
            // it is initialized.
            _webBrowser.Initialized += BrowserInitialized;
            _codeBox = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                AcceptsTab = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                Visible = false,
                Font = new Font(FontFamily.GenericMonospace, 9f)
            };
            // Typing in the code box counts as a content change, but text set while _updatingCode
            // is true does not.
            _codeBox.TextChanged += delegate { if (!_updatingCode) OnContentChanged(); };
            _codeBox.KeyUp += delegate { OnUpdateUI(); };
            _codeBox.MouseUp += delegate { OnUpdateUI(); };
            // Both children fill the control; HtmlCodeEditor shows one and hides the other.
            Controls.Add(_webBrowser);
            Controls.Add(_codeBox);
        }

        #endregion

        #region Contenido

        public WebBrowserEx WebBrowser
        {
            get { return _webBrowser; }
        }

        /// <summary>The browser's document; null while no engine has loaded it.</summary>
        public HtmlDocument Document
        {
            get { return _webBrowser.Document; }
        }

        /// <summary>Inner HTML of the body; the code text in HTML-code mode.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string BodyHTML
        {
            get
            {
                // Checked first, because in code mode the box holds the current source, which can
                // differ from the browser's body until the mode ends.
                if (_htmlCodeEditor)
                    return _codeBox.Text;
                // In spell-check mode the browser holds the marked copy, so the unmarked text is
                // returned instead.
                if (_spellChecker)
                    return _spellBody;
                return _webBrowser.BodyHTML ?? string.Empty;
            }
            set
            {
                // Unlike LoadBody, this records an undo step where the private stacks apply, and
                // it always raises ContentChanged.
                SetBody(value, true);
                OnContentChanged();
            }
        }

        /// <summary>Plain text of the body; the HTML source in HTML-code mode.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                if (_htmlCodeEditor)
                    return _codeBox.Text;
                // With a live body the browser gives the rendered text; otherwise the text is
                // derived from BodyHTML, with a line break after each block element.
                if (LiveDocument != null && LiveDocument.Body != null)
                    return _webBrowser.Text ?? string.Empty;
                return HtmlUtilities.RemoveTagsFormat(BodyHTML);
            }
            set { base.Text = value; }
        }

        public int TextLength
        {
            get { return Text.Length; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Style
        {
            get { return _webBrowser.Style; }
            set { _webBrowser.Style = value; }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                // Spell-check mode keeps the browser read-only whatever the value; the code box
                // follows the value alone.
                _webBrowser.ReadOnly = value || _spellChecker;
                _codeBox.ReadOnly = value;
            }
        }

        public bool WrapText
        {
            get { return _webBrowser.WrapText; }
            set { _webBrowser.WrapText = value; }
        }

        public bool IsDefaultContextMenuEnabled
        {
            get { return _webBrowser.IsWebBrowserContextMenuEnabled; }
            set { _webBrowser.IsWebBrowserContextMenuEnabled = value; }
        }

        /// <summary>Raw HTML source editing in a text box.</summary>
        public bool HtmlCodeEditor
        {
            get { return _htmlCodeEditor; }
            set
            {
                if (value == _htmlCodeEditor)
                    return;
                if (value)
                {
                    // Spell-check mode goes off first so the browser holds the unmarked body
                    // again. BodyHTML is read before the flag is set, because afterwards it would
                    // return the code box's old text.
                    SpellChecker = false;
                    string body = BodyHTML;
                    _htmlCodeEditor = true;
                    // Filling the box is not a content change, so _updatingCode keeps its
                    // TextChanged handler quiet.
                    _updatingCode = true;
                    _codeBox.Text = body;
                    _updatingCode = false;
                    _codeBox.Visible = true;
                    _webBrowser.Visible = false;
                }
                else
                {
                    // The flag goes off before ContentChanged, so handlers reading BodyHTML get
                    // the browser's body, which now holds the edited source.
                    _htmlCodeEditor = false;
                    _webBrowser.BodyHTML = _codeBox.Text;
                    _webBrowser.Visible = true;
                    _codeBox.Visible = false;
                    OnContentChanged();
                }
                OnUpdateUI();
            }
        }

        /// <summary>
        /// Spell-check mode: the words the dictionary of SpellLanguage doesn't know are
        /// underlined and the body is read-only; BodyHTML keeps the text without the marks.
        /// Refused (stays false) when no dictionary of the language is installed.
        /// </summary>
        public bool SpellChecker
        {
            get { return _spellChecker; }
            set
            {
                if (value == _spellChecker)
                    return;
                if (value)
                {
                    // Without a dictionary for the language, the mode is refused and nothing
                    // changes.
                    Chuletas.SpellChecker checker = Chuletas.SpellChecker.Load(SpellLanguage);
                    if (checker == null)
                        return;
                    // Code mode goes off first so BodyHTML gives the browser's body. That body is
                    // saved before the flag is set, because afterwards the getter would return
                    // _spellBody.
                    HtmlCodeEditor = false;
                    _spellBody = BodyHTML;
                    _spellChecker = true;
                    _webBrowser.ReadOnly = true;
                    // The browser shows the marked copy while BodyHTML keeps serving _spellBody.
                    _webBrowser.BodyHTML = MarkSpelling(_spellBody, checker);
                }
                else
                {
                    _spellChecker = false;
                    // The unmarked body comes back, and read-only returns to the user's setting.
                    _webBrowser.BodyHTML = _spellBody;
                    _webBrowser.ReadOnly = _readOnly;
                    _spellBody = null;
                }
                OnUpdateUI();
            }
        }

        /// <summary>Two-letter code of the text's language, for the spell-check mode.</summary>
        protected virtual string SpellLanguage
        {
            // Subclasses override this to name the language of their text.
            get { return null; }
        }

        public bool CanFormatText
        {
            get { return !_htmlCodeEditor && !_spellChecker && !_readOnly; }
        }

        /// <summary>Turns the HTML-code and spell-check modes off, keeping the content.</summary>
        public void DisableModifiers()
        {
            HtmlCodeEditor = false;
            SpellChecker = false;
        }

        /// <summary>Shows a new text: no undo history, no ContentChanged.</summary>
        protected void LoadBody(string html)
        {
            // Both stacks are emptied so undo cannot lead back into the previous text.
            _undo.Clear();
            _redo.Clear();
            SetBody(html, false);
        }

        private void SetBody(string html, bool recordUndo)
        {
            html = html ?? string.Empty;
            // A snapshot is taken only where the private stacks are in use, and only when the body
            // really changes; setting the same HTML twice pushes at most once.
            if (recordUndo && LiveDocument == null && !_htmlCodeEditor && html != BodyHTML)
            {
                _undo.Push(BodyHTML);
                _redo.Clear();
            }
            // The new body goes where the current mode keeps it: the code box, the unmarked copy
            // plus a freshly marked display, or the browser.
            if (_htmlCodeEditor)
            {
                _updatingCode = true;
                _codeBox.Text = html;
                _updatingCode = false;
            }
            else if (_spellChecker)
            {
                _spellBody = html;
                // The dictionary is loaded again on each set; when Load gives null, MarkSpelling
                // returns the body unmarked.
                _webBrowser.BodyHTML = MarkSpelling(html, Chuletas.SpellChecker.Load(SpellLanguage));
            }
            else
            {
                _webBrowser.BodyHTML = html;
            }
        }

        internal static string MarkSpelling(string html, Chuletas.SpellChecker checker)
        {
            if (checker == null)
                return html;
            // Each text node is decoded, split into runs of letters and rebuilt, with every piece
            // encoded again; unknown words go inside a span. For "día x1" the words are "día" and
            // "x", while " " and "1" are copied encoded.
            return HtmlHelpers.ProcessStringHtml(html, delegate(HtmlAgilityPack.HtmlDocument document)
            {
                HtmlAgilityPack.HtmlNodeCollection nodes = document.DocumentNode.SelectNodes("//text()");
                if (nodes == null)
                    return;
                foreach (HtmlAgilityPack.HtmlTextNode node in nodes)
                {
                    string text = HtmlAgilityPack.HtmlEntity.DeEntitize(node.Text);
                    var marked = new StringBuilder();
                    int last = 0;
                    foreach (Match word in Regex.Matches(text, @"\p{L}+"))
                    {
                        marked.Append(HttpUtility.HtmlEncode(text.Substring(last, word.Index - last)));
                        string encoded = HttpUtility.HtmlEncode(word.Value);
                        // The span carries an inline dotted red bottom border, so the mark shows
                        // without any style sheet.
                        marked.Append(checker.Spell(word.Value) ? encoded : "<span class=\"spelling-error\" style=\"border-bottom: 1px dotted red\">" + encoded + "</span>");
                        last = word.Index + word.Length;
                    }
                    marked.Append(HttpUtility.HtmlEncode(text.Substring(last)));
                    // The node takes the encoded markup as its text, so the spans come out as tags
                    // in the resulting HTML.
                    node.Text = marked.ToString();
                }
            });
        }

        #endregion

        #region Documento vivo

        private HtmlDocument LiveDocument
        {
            // Null until the browser reports it is initialized.
            get { return _webBrowser.IsInitialized ? _webBrowser.Document : null; }
        }

        /// <summary>The live document when its body can be edited now.</summary>
        private HtmlDocument EditableDocument
        {
            // Every formatting command goes through this, so all of them do nothing in code mode,
            // spell-check mode or read-only.
            get { return CanFormatText ? LiveDocument : null; }
        }

        private void BrowserInitialized(object sender, EventArgs e)
        {
            try
            {
                // Any exception from creating or probing the manager leaves _undoManager null, so
                // undo and redo fall back to the browser's commands.
                _undoManager = new UndoManager(this);
                // Throws when the document offers no undo service.
                _undoManager.CanUndo.ToString();
            }
            catch (Exception)
            {
                _undoManager = null;
            }
            HtmlDocument document = _webBrowser.Document;
            // Selection changes refresh the UI. Any key release, paste, cut or drop in the body
            // counts as a content change.
            document.AttachEventHandler("onselectionchange", delegate { OnUpdateUI(); });
            foreach (string name in new[] { "onkeyup", "onpaste", "oncut", "ondrop" })
                document.Body.AttachEventHandler(name, delegate { OnContentChanged(); });
        }

        /// <summary>
        /// Late-bound calls by name on the DOM objects the browser exposes, made through
        /// reflection's InvokeMember; Get and Set below work the same way for properties.
        /// </summary>
        private static object Call(object target, string name, params object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args);
        }

        private static object Get(object target, string name)
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, null);
        }

        private static void Set(object target, string name, object value)
        {
            target.GetType().InvokeMember(name, BindingFlags.SetProperty, null, target, new[] { value });
        }

        private object DomSelection()
        {
            HtmlDocument document = LiveDocument;
            // The code box has no DOM selection, so code mode gives null.
            return document == null || _htmlCodeEditor ? null : Get(document.DomDocument, "selection");
        }

        /// <summary>The selection's text range; null without one or when an object is selected.</summary>
        private object TextRange()
        {
            object selection = DomSelection();
            // A selection of type Control is an object such as an image, and no text range is
            // returned for it.
            return selection == null || (string)Get(selection, "type") == "Control" ? null : Call(selection, "createRange");
        }

        private void Exec(string command, object value = null)
        {
            HtmlDocument document = EditableDocument;
            if (document == null)
                return;
            // The false argument asks for no user interface. ContentChanged follows every command,
            // formatting ones included.
            document.ExecCommand(command, false, value);
            OnContentChanged();
        }

        private bool QueryState(string command)
        {
            HtmlDocument document = EditableDocument;
            // False without an editable document, so format states read as off in the other modes.
            return document != null && (bool)Call(document.DomDocument, "queryCommandState", command);
        }

        private object QueryValue(string command)
        {
            HtmlDocument document = EditableDocument;
            return document == null ? null : Call(document.DomDocument, "queryCommandValue", command);
        }

        private void Toggle(string command, bool value)
        {
            // These commands flip the format, so each runs only when the state differs. With the
            // selection already bold, setting SelectionBold to true does nothing, and setting it
            // to false runs Bold once.
            if (QueryState(command) != value)
                Exec(command);
        }

        /// <summary>The element under the caret, or the selected object.</summary>
        private HtmlElement SelectedElement()
        {
            // In spell-check mode no element is reported.
            object selection = _spellChecker ? null : DomSelection();
            if (selection == null)
                return null;
            object range = Call(selection, "createRange");
            // For an object selection the element is the first selected object; for text it is the
            // innermost element containing the range.
            return FindElementByDomObject((string)Get(selection, "type") == "Control" ? Call(range, "item", 0) : Call(range, "parentElement"));
        }

        /// <summary>Wrapper of a raw DOM element of the document, or null.</summary>
        public HtmlElement FindElementByDomObject(object dom)
        {
            if (dom == null || LiveDocument == null)
                return null;
            // The wrapper is found by comparing each element's raw DOM object with the one given,
            // in a linear pass over the whole document.
            foreach (HtmlElement element in LiveDocument.All)
                if (element.DomElement == dom)
                    return element;
            return null;
        }

        #endregion

        #region Selección

        public string SelectedHTML
        {
            get
            {
                if (_htmlCodeEditor)
                    return _codeBox.SelectedText;
                object range = TextRange();
                // Empty for an object selection, since TextRange returns null then.
                return range == null ? string.Empty : (string)Get(range, "htmlText") ?? string.Empty;
            }
            set { InsertHtml(value ?? string.Empty, false); }
        }

        /// <summary>Plain text of the selection; setting it replaces the selection, even read-only.</summary>
        public string SelectedText
        {
            get
            {
                if (_htmlCodeEditor)
                    return _codeBox.SelectedText;
                object range = TextRange();
                return range == null ? string.Empty : (string)Get(range, "text") ?? string.Empty;
            }
            set
            {
                if (_htmlCodeEditor)
                {
                    _codeBox.SelectedText = value;
                    return;
                }
                object range = TextRange();
                if (range != null)
                {
                    // The text property replaces the range content as plain text, so markup in the
                    // value is shown rather than parsed.
                    Set(range, "text", value ?? string.Empty);
                    OnContentChanged();
                }
            }
        }

        public int SelectionLength
        {
            get { return SelectedText.Length; }
        }

        public string SelectionFontName
        {
            get { return QueryValue("FontName") as string ?? string.Empty; }
            set { Exec("FontName", value); }
        }

        /// <summary>Font size in points.</summary>
        public int SelectionFontSize
        {
            get
            {
                int size = SelectionHtmlFontSize;
                // The HTML size maps to points through HtmlFontSizes: size 3 gives 12, and 0 (no
                // editable document) gives 0.
                return size > 0 ? HtmlFontSizes[size - 1] : 0;
            }
            set
            {
                HtmlDocument document = EditableDocument;
                if (document == null)
                    return;
                // execCommand knows only sizes 1-7: size 7 marks the selection, then the marks
                // get the size in points.
                document.ExecCommand("FontSize", false, 7);
                // Each font element with size 7 is rewritten: its size attribute is emptied and
                // the value becomes a point size in its style, so 11 gives font-size: 11pt.
                foreach (HtmlElement font in document.GetElementsByTagName("font"))
                {
                    if (font.GetAttribute("size") == "7")
                    {
                        font.SetAttribute("size", string.Empty);
                        font.Style = "font-size: " + value + "pt";
                    }
                }
                OnContentChanged();
            }
        }

        /// <summary>HTML font size 1 to 7; 0 without a live document.</summary>
        public int SelectionHtmlFontSize
        {
            get
            {
                int size;
                object value = QueryValue("FontSize");
                // Values outside 1 to 7 are clamped, so 9 gives 7; a null or non-numeric value
                // gives 0.
                return value != null && int.TryParse(value.ToString(), out size) ? Math.Max(1, Math.Min(7, size)) : 0;
            }
            // The setter clamps too, so 0 sends 1.
            set { Exec("FontSize", Math.Max(1, Math.Min(7, value))); }
        }

        public bool SelectionBold
        {
            get { return QueryState("Bold"); }
            set { Toggle("Bold", value); }
        }

        public bool SelectionItalic
        {
            get { return QueryState("Italic"); }
            set { Toggle("Italic", value); }
        }

        public bool SelectionUnderline
        {
            get { return QueryState("Underline"); }
            set { Toggle("Underline", value); }
        }

        public bool SelectionSubscript
        {
            get { return QueryState("Subscript"); }
            set { Toggle("Subscript", value); }
        }

        public bool SelectionSuperscript
        {
            get { return QueryState("Superscript"); }
            set { Toggle("Superscript", value); }
        }

        public bool SelectionBullets
        {
            get { return QueryState("InsertUnorderedList"); }
            set { Toggle("InsertUnorderedList", value); }
        }

        public bool SelectionNumbering
        {
            get { return QueryState("InsertOrderedList"); }
            set { Toggle("InsertOrderedList", value); }
        }

        public Alignment SelectionAlignment
        {
            get
            {
                // Checked in this order, with Left as the answer when no other justification is
                // on.
                if (QueryState("JustifyCenter"))
                    return Alignment.Center;
                if (QueryState("JustifyRight"))
                    return Alignment.Right;
                return QueryState("JustifyFull") ? Alignment.Justify : Alignment.Left;
            }
            // The enum name completes the command, so Center sends JustifyCenter; Justify maps to
            // JustifyFull instead.
            set { Exec(value == Alignment.Justify ? "JustifyFull" : "Justify" + value); }
        }

        public ParagraphStyle SelectionParagraphStyle
        {
            get
            {
                // Walks from the selected element up through its parents to the nearest h1 to h4;
                // h5, h6 or no editable document gives Normal.
                for (HtmlElement element = CanFormatText ? SelectedElement() : null; element != null; element = element.Parent)
                {
                    Match heading = Regex.Match(element.TagName, "^h([1-4])$", RegexOptions.IgnoreCase);
                    if (heading.Success)
                        return (ParagraphStyle)int.Parse(heading.Groups[1].Value);
                }
                return ParagraphStyle.Normal;
            }
            // Normal becomes a p block, and any other style becomes the heading of its number.
            set { Exec("FormatBlock", value == ParagraphStyle.Normal ? "<p>" : "<h" + (int)value + ">"); }
        }

        public Color SelectionBackColor
        {
            // ColorTranslator gives the colour's HTML name or #RRGGBB value; neither colour
            // property has a getter.
            set { Exec("BackColor", ColorTranslator.ToHtml(value)); }
        }

        public Color SelectionForeColor
        {
            set { Exec("ForeColor", ColorTranslator.ToHtml(value)); }
        }

        public void Indent()
        {
            Exec("Indent");
        }

        public void Outdent()
        {
            Exec("Outdent");
        }

        public void ClearSelectionFormatting()
        {
            Exec("RemoveFormat");
        }

        /// <summary>Objects under the selection, innermost first, containers included.</summary>
        public HtmlObject[] GetSelectedObjects()
        {
            var result = new List<HtmlObject>();
            // Walks from the element under the selection up to the root, wrapping each img, table,
            // a and abbr it meets. Other elements are passed over, so a link inside a table cell
            // comes before its table.
            for (HtmlElement element = SelectedElement(); element != null; element = element.Parent)
            {
                switch (element.TagName.ToLowerInvariant())
                {
                    case "img":
                        result.Add(new HtmlImage(element, this));
                        break;
                    case "table":
                        result.Add(new HtmlTable(element, this));
                        break;
                    case "a":
                        result.Add(new HtmlHyperlink(element, this));
                        break;
                    case "abbr":
                        result.Add(new HtmlAbbreviation(element, this));
                        break;
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Selects the next match after the selection (the previous one before it, backwards);
        /// true if found.
        /// </summary>
        public bool FindString(string text, bool matchCase, bool wholeWord, bool backwards)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            if (_htmlCodeEditor)
            {
                // In code mode the search is a regular expression on the source: the text is
                // escaped, and \b is added around it for whole words.
                string pattern = wholeWord ? @"\b" + Regex.Escape(text) + @"\b" : Regex.Escape(text);
                RegexOptions options = (matchCase ? RegexOptions.None : RegexOptions.IgnoreCase) | (backwards ? RegexOptions.RightToLeft : RegexOptions.None);
                // Forward searches start at the end of the selection, and backward ones use
                // RightToLeft from its start, so the current match is not found again.
                Match match = new Regex(pattern, options).Match(_codeBox.Text, backwards ? _codeBox.SelectionStart : _codeBox.SelectionStart + _codeBox.SelectionLength);
                if (match.Success)
                    _codeBox.Select(match.Index, match.Length);
                return match.Success;
            }
            object range = TextRange();
            if (range == null)
                return false;
            // The range shrinks to the selection's start for backward searches and to its end for
            // forward ones, so findText starts outside the current match.
            Call(range, "collapse", backwards);
            // The sign of the count gives the direction, and its size reaches past any document;
            // flags 2 and 4 ask for whole words and for case.
            bool found = (bool)Call(range, "findText", text, backwards ? -1000000000 : 1000000000, (wholeWord ? 2 : 0) | (matchCase ? 4 : 0));
            if (found)
                Call(range, "select");
            return found;
        }

        #endregion

        #region Inserciones

        /// <summary>
        /// Puts HTML in place of the selection: at the caret of the code box, through the live
        /// document's selection, or at the end of the body without a live document.
        /// </summary>
        protected void InsertHtml(string html, bool select)
        {
            if (_htmlCodeEditor)
            {
                // The HTML replaces the box's selection; with select, it is then selected from
                // where the old selection started.
                int start = _codeBox.SelectionStart;
                _codeBox.SelectedText = html;
                if (select)
                    _codeBox.Select(start, html.Length);
                return;
            }
            // Without an editable document, meaning no live one or spell-check or read-only mode,
            // the HTML is appended to the body through SetBody.
            object selection = EditableDocument == null ? null : DomSelection();
            if (selection == null)
            {
                SetBody(BodyHTML + html, true);
            }
            else if ((string)Get(selection, "type") == "Control")
            {
                // An object selection is replaced whole through the outer HTML of the selected
                // object.
                Set(Call(Call(selection, "createRange"), "item", 0), "outerHTML", html);
            }
            else
            {
                object range = Call(selection, "createRange");
                // pasteHTML replaces the text range's content with the markup.
                Call(range, "pasteHTML", html);
                if (select)
                    Call(range, "select");
            }
            OnContentChanged();
        }

        private static string Encode(string text)
        {
            // Encodes first, then turns both CRLF and LF into br: "a<b\r\nc" gives "a&lt;b<br
            // />c".
            return HttpUtility.HtmlEncode(text ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "<br />");
        }

        public void InsertText(string text, bool select)
        {
            InsertHtml(Encode(text), select);
        }

        public void InsertImage(string path, bool select)
        {
            InsertImage(path, null, null, select);
        }

        /// <summary>A local path becomes a file:// URL; alternativeText and title may be null.</summary>
        public void InsertImage(string url, string alternativeText, string title, bool select)
        {
            string src = File.Exists(url) ? "file://" + url : url;
            InsertHtml(string.Format("<img src=\"{0}\"{1}{2} />", HttpUtility.HtmlAttributeEncode(src),
                alternativeText == null ? "" : " alt=\"" + HttpUtility.HtmlAttributeEncode(alternativeText) + "\"",
                title == null ? "" : " title=\"" + HttpUtility.HtmlAttributeEncode(title) + "\""), select);
        }

        /// <summary>A table of size.Width columns and size.Height rows.</summary>
        public void InsertTable(Size size, string caption, bool headerRow, Color borderColor, bool select)
        {
            // An empty or fully transparent colour means no border; otherwise the same 1px solid
            // border goes on the table and on each cell.
            string border = borderColor.IsEmpty || borderColor.A == 0 ? "border-style: none" : "border: 1px solid " + ColorTranslator.ToHtml(borderColor);
            var html = new StringBuilder("<table style=\"border-collapse: collapse; " + border + "\">");
            if (!string.IsNullOrEmpty(caption))
                html.Append("<caption>").Append(Encode(caption)).Append("</caption>");
            for (int row = 0; row < size.Height; row++)
            {
                // Only the first row becomes header cells, and only when headerRow is set.
                string cell = headerRow && row == 0 ? "th" : "td";
                html.Append("<tr>");
                for (int column = 0; column < size.Width; column++)
                    html.AppendFormat("<{0} style=\"{1}\">&nbsp;</{0}>", cell, border);
                html.Append("</tr>");
            }
            InsertHtml(html.Append("</table>").ToString(), select);
        }

        public void InsertHorizontalRule(bool select)
        {
            InsertHtml("<hr />", select);
        }

        public void InsertAbbreviation(string text, string title, bool select)
        {
            InsertHtml("<abbr title=\"" + HttpUtility.HtmlAttributeEncode(title) + "\">" + Encode(text) + "</abbr>", select);
        }

        public void InsertQuote(string text, bool select)
        {
            InsertHtml("<blockquote>" + Encode(text) + "</blockquote>", select);
        }

        /// <summary>A link over the selected text (or its address when nothing is selected).</summary>
        public void InsertHyperlink()
        {
            string text = SelectedText;
            InsertHtml("<a href=\"http://\">" + Encode(string.IsNullOrEmpty(text) ? "http://" : text) + "</a>", false);
        }

        #endregion

        #region Deshacer y portapapeles

        public bool CanUndo
        {
            get
            {
                if (_htmlCodeEditor)
                    return _codeBox.CanUndo;
                // With a live document, the undo manager answers, or the browser's Undo command
                // state when there is none.
                if (LiveDocument != null)
                    return _undoManager != null ? _undoManager.CanUndo : (bool)Call(LiveDocument.DomDocument, "queryCommandEnabled", "Undo");
                return _undo.Count > 0;
            }
        }

        public bool CanRedo
        {
            get
            {
                // No redo is offered in code mode.
                if (_htmlCodeEditor)
                    return false;
                if (LiveDocument != null)
                    return _undoManager != null ? _undoManager.CanRedo : (bool)Call(LiveDocument.DomDocument, "queryCommandEnabled", "Redo");
                return _redo.Count > 0;
            }
        }

        public bool CanCopy
        {
            get { return SelectionLength > 0; }
        }

        public bool CanCut
        {
            get { return SelectionLength > 0 && !_readOnly && !_spellChecker; }
        }

        public bool CanPaste
        {
            get { return !_readOnly && !_spellChecker && (Clipboard.ContainsText() || Clipboard.ContainsFileDropList()); }
        }

        public void Undo()
        {
            if (_htmlCodeEditor)
                _codeBox.Undo();
            else if (LiveDocument != null && _undoManager != null)
                _undoManager.Undo();
            else if (LiveDocument != null)
                Exec("Undo");
            else if (_undo.Count > 0)
                Restore(_undo, _redo);
            // Raised after every call, even when nothing was undone.
            OnContentChanged();
        }

        public void Redo()
        {
            if (_htmlCodeEditor)
                return;
            if (LiveDocument != null && _undoManager != null)
                _undoManager.Redo();
            else if (LiveDocument != null)
                Exec("Redo");
            else if (_redo.Count > 0)
                Restore(_redo, _undo);
            OnContentChanged();
        }

        private void Restore(Stack<string> from, Stack<string> to)
        {
            // The current body goes onto the other stack before the restore, and SetBody without
            // recording keeps the restore itself off the stacks. Undoing from A back to B pushes A
            // onto _redo, and redo pops it again.
            to.Push(BodyHTML);
            SetBody(from.Pop(), false);
        }

        public void Copy()
        {
            if (_htmlCodeEditor)
                _codeBox.Copy();
            else if (LiveDocument != null)
                LiveDocument.ExecCommand("Copy", false, null);
        }

        public void Cut()
        {
            if (_htmlCodeEditor)
                _codeBox.Cut();
            else
                Exec("Cut");
        }

        public void SelectAll()
        {
            if (_htmlCodeEditor)
                _codeBox.SelectAll();
            else if (LiveDocument != null)
                LiveDocument.ExecCommand("SelectAll", false, null);
        }

        public void Paste()
        {
            Paste(PasteMode.Normal);
        }

        public void Paste(PasteMode mode)
        {
            OnDoingOperation(Operation.Pasting);
            try
            {
                // A file list on the clipboard wins over everything else, code mode included. The
                // browser's own paste serves only normal mode with an editable document; other
                // cases insert the clipboard data here.
                if (Clipboard.ContainsFileDropList())
                    InsertFiles(Clipboard.GetFileDropList());
                else if (_htmlCodeEditor)
                    _codeBox.Paste();
                else if (mode == PasteMode.Normal && EditableDocument != null)
                    Exec("Paste");
                else
                    InsertData(Clipboard.GetDataObject(), mode);
            }
            finally
            {
                OnDoingOperation(Operation.None);
            }
        }

        /// <summary>Inserts dropped data: files (documents are opened), HTML or text.</summary>
        public void DoDragDrop(DataObject data)
        {
            OnDoingOperation(Operation.ProcessingDragDrop);
            try
            {
                // Dropped files take precedence over any HTML or text in the same data object.
                if (data.GetDataPresent(DataFormats.FileDrop))
                    InsertFiles((IEnumerable)data.GetData(DataFormats.FileDrop));
                else
                    InsertData(data, PasteMode.Normal);
            }
            finally
            {
                OnDoingOperation(Operation.None);
            }
        }

        private void InsertData(IDataObject data, PasteMode mode)
        {
            if (data == null)
                return;
            // HTML is preferred unless pasting as text; a data object with neither HTML nor text
            // inserts nothing.
            if (mode != PasteMode.AsText && data.GetDataPresent(DataFormats.Html))
            {
                string html = HtmlFragment(data.GetData(DataFormats.Html) as string ?? string.Empty);
                // CSS font-size declarations and size attributes of font tags are cut, so
                // style="font-size: 12pt; color: red" becomes style="color: red" and <font
                // size="4"> becomes <font>.
                if (mode == PasteMode.IgnoreFontSizes)
                    html = Regex.Replace(html, @"font-size\s*:[^;""'>]*;?\s*|(?<=<font\b[^>]*)\s+size\s*=\s*[""']?[^\s""'>]*[""']?", "", RegexOptions.IgnoreCase);
                InsertHtml(html, false);
            }
            else if (data.GetDataPresent(DataFormats.UnicodeText) || data.GetDataPresent(DataFormats.Text))
            {
                // Unicode text is preferred over the ANSI text format.
                InsertText((data.GetData(DataFormats.UnicodeText) ?? data.GetData(DataFormats.Text)) as string, false);
            }
        }

        /// <summary>The fragment of clipboard HTML (between its fragment marks or inside body).</summary>
        internal static string HtmlFragment(string clipboardHtml)
        {
            // Clipboard HTML carries a header and marks around the copied part. The text between
            // the marks is taken, or else the body's content, or else the whole string.
            Match match = Regex.Match(clipboardHtml, "<!--StartFragment-->(.*)<!--EndFragment-->", RegexOptions.Singleline);
            if (!match.Success)
                match = Regex.Match(clipboardHtml, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : clipboardHtml;
        }

        private void InsertFiles(IEnumerable files)
        {
            foreach (string path in files)
            {
                // Each file is offered to LoadFile first, and one it opens is not inserted.
                if (LoadFile(path))
                    continue;
                string extension = Path.GetExtension(path).ToLowerInvariant();
                // Images are inserted as references to the file and .txt files as their text;
                // other files are ignored.
                if (Array.IndexOf(ImageExtensions, extension) >= 0)
                    InsertImage(path, false);
                else if (extension == ".txt")
                    InsertText(File.ReadAllText(path), false);
            }
        }

        /// <summary>Opens a dropped or pasted file elsewhere; false to insert it here.</summary>
        protected virtual bool LoadFile(string path)
        {
            return false;
        }

        #endregion

        #region Vista previa en vivo

        public bool IsInLivePreview
        {
            get { return _previewRestore != null; }
        }

        /// <summary>Keeps the first state and restore action until the session ends.</summary>
        public void StartLivePreview(object initialState, Action<object> restore)
        {
            // A second start during a session is ignored, so the kept state is the one from before
            // the first preview change.
            if (_previewRestore != null)
                return;
            _previewState = initialState;
            _previewRestore = restore;
        }

        public void EndLivePreview(bool undo)
        {
            Action<object> restore = _previewRestore;
            if (restore == null)
                return;
            // The session is cleared before the restore runs, so IsInLivePreview is already false
            // during it and a nested EndLivePreview does nothing.
            _previewRestore = null;
            if (undo)
                restore(_previewState);
            _previewState = null;
        }

        #endregion

        #region Impresión

        public virtual void Print()
        {
            _webBrowser.Print();
            // Printed follows printing and the print dialog, but not the preview or page setup
            // dialogs.
            OnPrinted();
        }

        public virtual void ShowPrintDialog()
        {
            _webBrowser.ShowPrintDialog();
            OnPrinted();
        }

        public virtual void ShowPrintPreviewDialog()
        {
            _webBrowser.ShowPrintPreviewDialog();
        }

        public void ShowPageSetupDialog()
        {
            _webBrowser.ShowPageSetupDialog();
        }

        #endregion

        #region Eventos protegidos

        /// <summary>
        /// Lets other classes of the assembly report a change they made directly to the document.
        /// </summary>
        internal void NotifyContentChanged()
        {
            OnContentChanged();
        }

        protected virtual void OnContentChanged()
        {
            if (ContentChanged != null)
                ContentChanged(this, EventArgs.Empty);
            // UpdateUI follows every content change, so format states are read again.
            OnUpdateUI();
        }

        protected void OnUpdateUI()
        {
            if (UpdateUI != null)
                UpdateUI(this, EventArgs.Empty);
        }

        protected void OnPrinted()
        {
            if (Printed != null)
                Printed(this, EventArgs.Empty);
        }

        private void OnDoingOperation(Operation operation)
        {
            if (DoingOperation != null)
                DoingOperation(this, new EventArgs<Operation>(operation));
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus goes on to whichever child is showing.
            if (_htmlCodeEditor)
                _codeBox.Focus();
            else
                _webBrowser.Focus();
        }

        public override string ToString()
        {
            // A summary of the modes, followed by the browser's own string.
            return string.Format("{0}\r\nHtmlCodeEditor: {1}\r\nSpellChecker: {2}\r\nReadOnly: {3}\r\nLivePreview: {4}\r\nLiveDocument: {5}\r\n{6}",
                GetType().FullName, _htmlCodeEditor, _spellChecker, _readOnly, IsInLivePreview, LiveDocument != null, _webBrowser);
        }

        #endregion
    }
}
