using System.Globalization;
using System.Resources;

namespace MultiLang
{
    /// <summary>
    /// Texts of the user interface. Every call carries its Spanish text, which is the text shown
    /// unless the interface culture is English: then it is the English text of the id, kept in the
    /// program's English resources (ml.en.resx), or the Spanish one where they have none.
    /// </summary>
    public static class ml
    {
        private static readonly ResourceManager _texts = new ResourceManager(typeof(ml));

        public static string ml_string(int id, string text)
        {
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName != "en")
                return text;
            ResourceSet english = _texts.GetResourceSet(CultureInfo.GetCultureInfo("en"), true, false);
            return (english == null ? null : english.GetString(id.ToString(CultureInfo.InvariantCulture))) ?? text;
        }
    }
}
