using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Chuletas.UI
{
    /// <summary>
    /// Languages of the program's interface. Its texts exist in Spanish only, so Spanish is the one
    /// language listed; the choice is kept in Settings.ProgramLanguage.
    /// </summary>
    internal class LanguageManager : NameValueCollection<string, LanguageManager>
    {
        public LanguageManager()
        {
        }

        private LanguageManager(string name, string code)
            : base(name, code)
        {
        }

        /// <summary>Stores the interface language (callers save the settings).</summary>
        public static void SetDefaultLanguage(string code)
        {
            Properties.Settings.Default.ProgramLanguage = code;
        }

        /// <summary>Makes the saved interface language the thread's UI culture, when it is one of the list.</summary>
        public static void LoadDefault()
        {
            LanguageManager language = GetByValue(Properties.Settings.Default.ProgramLanguage ?? string.Empty);
            if (language != null)
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language.Value);
        }

        protected override void InitializeCache()
        {
            _cache = new[] { new LanguageManager("Español", "es") };
        }
    }
}
