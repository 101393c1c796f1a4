/*
 * A named collection of built-in style sheets, each a fixed name plus a delegate that reads its
 * CSS from resources on every call. GetCSS always begins with the common sheet and appends the
 * style's own CSS after a CRLF; a null style gives the common sheet alone.
 */
using System.Collections.Generic;
using Chuletas.Properties;

namespace Chuletas
{
    class Style : NameCollection<Style>
    {
        #region Constructor

        private Style(string name, GetCSSHandler callback)
        {
            Name = name;
            _getCSSCallback = callback;
        }

        public Style() : base() { }

        #endregion Constructor

        #region Propiedades

        /// <summary>
        /// The style's own CSS without the common sheet; instances from the public constructor have
        /// no callback.
        /// </summary>
        public string CSS { get { return _getCSSCallback.Invoke(); } }

        #endregion Propiedades

        #region Métodos

        protected override void InitializeCache()
        {
            // Names here are fixed text, unlike DocumentSize's localized names.
            _cache = new Style[]
            {
                new Style("Xuletas", new GetCSSHandler(() => { return Resources.Xuletas; })),
                new Style("Office 2007", new GetCSSHandler(() => { return Resources.Office2007; })),
                new Style("Wikipedia", new GetCSSHandler(() => { return Resources.Wikipedia; })),
                new Style("Office 2003", new GetCSSHandler(() => { return Resources.Office2003; })),
                new Style("Google", new GetCSSHandler(() => { return Resources.Google; })),
                new Style("Mystique", new GetCSSHandler(() => { return Resources.Mystique; }))

            };
        }

        public static string GetCSS(Style style)
        {
            string css = Resources.Common;
            if (style != null)
                return css + "\r\n" + style._getCSSCallback.Invoke();
            else
                return css;
        }

        #endregion Métodos

        readonly GetCSSHandler _getCSSCallback;
        private delegate string GetCSSHandler();
    }
}
