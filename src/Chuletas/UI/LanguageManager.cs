using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Chuletas.UI
{
    /// <summary>
    /// The languages of the program's interface, keyed by their two-letter code: those whose texts
    /// the program holds, Spanish (the texts of the code) and English (the culture resources "en").
    /// The chosen one is kept in Settings.ProgramLanguage; Spanish, the Spanish site's language, is
    /// the home one, English puts the program in international mode.
    /// </summary>
    internal class LanguageManager : NameValueCollection<string, LanguageManager>
    {
        private const string DefaultCode = "es";

        private bool _home;

        public LanguageManager() { }

        private LanguageManager(string name, string code, bool home) : base(name, code)
        {
            _home = home;
        }

        /// <summary>The language in use (the one LoadDefault applied).</summary>
        public static LanguageManager Current { get; private set; }

        /// <summary>True when the interface language is not one of the Spanish site's.</summary>
        public static bool InternationalMode
        {
            get { return Current != null && !Current._home; }
        }

        protected override void InitializeCache()
        {
            _cache = new[]
            {
                new LanguageManager("Español", "es", true),
                new LanguageManager("English", "en", false)
            };
        }

        /// <summary>
        /// Applies the saved language, or when none is saved the system's if the program has it,
        /// else Spanish: it becomes Current and the interface culture of every thread.
        /// </summary>
        public static void LoadDefault()
        {
            string code = Properties.Settings.Default.ProgramLanguage;
            LanguageManager language = GetByValue(string.IsNullOrEmpty(code) ? CultureInfo.CurrentCulture.TwoLetterISOLanguageName : code)
                                       ?? GetByValue(DefaultCode);
            Current = language;
            // Worker threads take it too, for the texts they make.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(language.Value);
        }

        /// <summary>Stores the language the next start uses; the caller saves the settings.</summary>
        public static void SetDefaultLanguage(string code)
        {
            Properties.Settings.Default.ProgramLanguage = code;
        }
    }
}
