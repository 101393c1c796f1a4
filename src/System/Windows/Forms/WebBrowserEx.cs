/*
 * Extends WebBrowser into an HTML view that loads its own fixed page, with helper JavaScript
 * functions and empty placeholders for a user script and a user style. Body HTML, style, scripts,
 * read-only and wrap settings are kept in fields until that page has loaded. OnInitialize then
 * pushes them into the page and raises Initialized. From then on IsInitialized is true, and each
 * setter writes straight into the DOM or calls a helper function through InvokeScript.
 */
using System;
using System.Windows.Forms;
using System.Web;
using System.ComponentModel;
using System.Drawing.Design;

namespace System.Windows.Forms
{
    public class WebBrowserEx : System.Windows.Forms.WebBrowser
    {
        #region Atributos

        protected string _body;
        protected string _charset;
        protected bool _readOnly;
        protected string _scripts;
        protected string _style;
        protected bool _wrapText;

        #endregion

        #region Eventos

        public event EventHandler Initialized;

        #endregion

        #region Constructores

        public WebBrowserEx()
        {
            Dock = DockStyle.None;
            WebBrowserShortcutsEnabled = true;
            ScriptErrorsSuppressed = true;
            AllowWebBrowserDrop = false;
            // With navigation off, only the DocumentText assigned below is loaded.
            AllowNavigation = false;

            IsInitialized = false;
            _charset = "UTF-8";
            _readOnly = true;
            _wrapText = true;
            _scripts = _style = null;

            // Subscribed before DocumentText is assigned so the completion of this first load
            // reaches OnInitialize.
            DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnInitialize);
            // Braces in the script are doubled because the page goes through string.Format, whose
            // only placeholder, {0}, is the charset.
            DocumentText =
string.Format(
    @"<html>
<head>
    <meta http-equiv=""Content-Type"" content=""text/html; charset={0}"" />
    <script type=""text/javascript"">    
    function ReplaceElement(old, newElement){{
        old.parentNode.replaceChild(newElement, old);
    }}
    function DeleteElement(node){{
        node.parentNode.removeChild(node);
    }}
    function ReplaceStyle(id, newCss){{
        newHeader = document.createElement('style');
        newHeader.setAttribute('type', 'text/css');
        newHeader.styleSheet.cssText = newCss;
        ReplaceElement(document.getElementById(id), newHeader);
        newHeader.setAttribute('id', id);
    }}
    function ReplaceJS(id, newJS){{
        newHeader = document.createElement('script');
        newHeader.setAttribute('type', 'text/javascript');
        newHeader.text = newJS;
        ReplaceElement(document.getElementById(id), newHeader);
        newHeader.setAttribute('id', id);
    }}
    function GetComputedStyle(element, style){{
        var computedStyle;

        if (typeof element.currentStyle != 'undefined')
            computedStyle = element.currentStyle;
        else
            computedStyle = document.defaultView.getComputedStyle(element, null);

        return style==null ? computedStyle : computedStyle[style];
    }}
    </script>
    <script type=""text/javascript"" id=""user-scripts""></script>
    <style id=""user-style""></style>
</head>
<body></body>
</html>", _charset);
        }

        #endregion
        
        #region Propiedades

        /// <summary>
        /// Hides the base Url behind a plain stored value, so setting Url through this type only
        /// records it and does not navigate.
        /// </summary>
        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new System.Uri Url
        {
            get;
            set;
        }

        public bool IsInitialized { get; private set; }

        [DefaultValue("UTF-8")]
        public string Charset
        {
            get { return _charset; }
            set
            {
                _charset = value;
                if (IsInitialized)
                {
                    // Updates every meta element whose http-equiv equals Content-Type, ignoring
                    // case. When http-equiv is empty, the name attribute is checked instead.
                    foreach (HtmlElement h in Document.GetElementsByTagName("meta"))
                    {
                        string httpequiv = h.GetAttribute("http-equiv") != string.Empty ? h.GetAttribute("http-equiv") : h.GetAttribute("name");
                        if (string.Compare(httpequiv, "Content-Type", true) == 0)
                        {
                            h.SetAttribute("content", "text/html; charset=" + _charset);
                        }
                    }
                }
            }
        }

        [DefaultValue("")]
        public string BodyHTML
        {
            get 
            {
                // Returns the buffered _body before the page is ready and the live body markup
                // afterwards.
                return IsInitialized ? Document.Body.InnerHtml : _body;
            }
            set
            {
                if (IsInitialized)
                {
                    try
                    {
                        Document.Body.InnerHtml = value;
                    }
                    catch (Exception ex)
                    {
                        // Intentamos limpiar la lista actual
                        try
                        {
                            // The retry drops a <p> that directly precedes an <li>, along with any
                            // whitespace between them. For example, "<p> <li>a</li>" becomes
                            // "<li>a</li>".
                            Document.Body.InnerHtml = System.Text.RegularExpressions.Regex.Replace(value, "<p>\\s*<li", "<li", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        }
                        catch (Exception)
                        {
                            // Data which I want to analyze in case of failure
                            try
                            {
                                ex.Data.Add("BodyHtml", IsInitialized ? Document.Body.InnerHtml : _body);
                            }
                            catch (Exception ex2)
                            {
                                ex.Data.Add("BodyHtmlError", ex2);
                            }
                            // ExceptionDispatchInfo rethrows the first exception, not the retry's,
                            // and keeps its original stack trace.
                            ex.Data.Add("NewBodyHtml", value);
                            // Rethrow the first exception, which carries the data, so we are notified
                            // of it
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
                        }
                    }
                }
                else
                {
                    // Buffered until OnInitialize copies it into the page.
                    _body = value;
                }
            }
        }

        [System.ComponentModel.Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                // Before initialization, the text comes from the buffered markup with its tags
                // removed.
                return IsInitialized ? Document.Body.InnerText : System.Html.HtmlUtilities.RemoveTagsFormat(_body);
            }
            set
            {
                // Writes into the body directly, so the page must already be loaded.
                Document.Body.InnerText = value;
            }
        }
        
        [DefaultValue(true)]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                if (IsInitialized && !DesignMode)
                {
                    // contentEditable on the body controls whether the page can be edited. It is
                    // left alone in the designer.
                    Document.Body.SetAttribute("contentEditable", value ? "false" : "true");
                }
            }
        }

        [DefaultValue(true)]
        public bool WrapText
        {
            get { return _wrapText; }
            set
            {
                _wrapText = value;
                if (IsInitialized)
                {
                    // noWrap is set to "true" only when wrapping is off.
                    Document.Body.SetAttribute("noWrap", value ? null : "true");
                }
            }
        }

        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
                typeof(UITypeEditor))]
        [DefaultValue(null)]
        public string Scripts
        {
            get { return _scripts; }
            set
            {
                _scripts = value;
                if (IsInitialized)
                {
                    // ReplaceJS swaps the user-scripts element for a new script holding the text.
                    // It then gives the new element the same id so the next call can find it.
                    Document.InvokeScript("ReplaceJS", new object[] { "user-scripts", value });
                }
            }
        }

        [DefaultValue(null)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
                typeof(UITypeEditor))]
        public string Style
        {
            get { return _style; }
            set
            {
                _style = value;
                if (IsInitialized)
                {
                    // ReplaceStyle does the same for user-style, filling the new element through
                    // styleSheet.cssText, which is the Internet Explorer way of setting a style
                    // element's text.
                    Document.InvokeScript("ReplaceStyle", new object[] { "user-style", value });
                }
            }
        }

        #endregion

        #region Métodos públicos

        public void ReplaceElement(HtmlElement original, HtmlElement replacement)
        {
            // The page's own ReplaceElement function does the swap and receives the underlying DOM
            // objects.
            Document.InvokeScript("ReplaceElement", new object[] { original.DomElement, replacement.DomElement });
        }

        public void RemoveElement(HtmlElement element)
        {
            Document.InvokeScript("DeleteElement", new object[] { element.DomElement });
        }
        
        /// <summary>
        /// Copia de la función en javascript de GetComputedStyle
        /// </summary>
        /// <param name="element">Elemento que se va a analizar</param>
        /// <param name="style">Estilo deseado</param>
        /// <returns>Estilo calculado para un elemento, en lugar de como lo haya definido</returns>
        public object GetComputedStyle(HtmlElement element, string style = null)
        {
            // Returns the whole computed style object when style is null, otherwise the value of
            // that one property.
            return Document.InvokeScript("GetComputedStyle", new object[] { element.DomElement, style });
        }


        /// <summary>
        /// Runs on the first DocumentCompleted of the page built in the constructor and moves every
        /// buffered setting into it.
        /// </summary>
        protected virtual void OnInitialize(object sender, WebBrowserDocumentCompletedEventArgs webBrowserDocumentCompletedEventArgs)
        {
            // Only once, but afterwards because of an infinite loop between this and the readystatechanged
            DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(OnInitialize);

            if (IsInitialized) return; // Solo una vez, pero hay que apuntamos que se ha cargado para hacerlo después por culpa del bucle sin fin con el readystatechanged
            // Set before the properties below are reassigned, so each setter takes its DOM branch
            // and writes the buffered value into the page instead of buffering it again.
            IsInitialized = true;

            BodyHTML = _body;

            // Empty style or scripts are skipped because the page's placeholders already start
            // empty.
            if (!string.IsNullOrEmpty(_style))
            {
                Style = _style;
            }

            if (!string.IsNullOrEmpty(_scripts))
            {
                Scripts = _scripts;
            }

            // ReadOnly and WrapText are always applied, since both hold a value whether or not
            // they were changed.
            ReadOnly = _readOnly;
            WrapText = _wrapText;

            if (Initialized != null)
            {
                // Raised only after every buffered value is in the page, so handlers see the final
                // content.
                Initialized(this, EventArgs.Empty);
            }

            // The buffer is no longer needed, since BodyHTML now reads the DOM.
            _body = null;
        }

        public override string ToString()
        {
            // Values are read at call time; once the page has loaded, BodyHTML comes from the live
            // DOM.
            return string.Format("Charset: {0}\r\nReadonly: {1}\r\nWrap: {2}\r\nBody {3}", Charset, ReadOnly, WrapText, BodyHTML);
        }
        #endregion
    }
}
