/*
 * Holds request and result data for the Google translation service and the catalogue of languages
 * offered for it. GoogleTranslatorCommon carries the text, the HTTP status and an error message.
 * Translation adds source and target languages, content type, translated text and detected
 * language, while Detection adds a detected language with a confidence and a reliability flag.
 * GoogleLanguage pairs a language code with an English name and derives a display name from the
 * platform's culture data.
 */
using System.Globalization;

namespace Google.Translator
{
	/// <summary>
	/// Representa una clase base para la transferencia de datos con los servicios del traductor de Google.
	/// </summary>
	public abstract class GoogleTranslatorCommon
	{
		/// <summary>
		/// Shared by both result types; Error, below, is true for any ResponseStatus but 200,
		/// including the default 0 of an object whose status was never set.
		/// </summary>
		public string Text { get; set; }
		
		/// <summary>
		/// Código HTTP de respuesta
		/// </summary>
		public int ResponseStatus { get; set; }

		/// <summary>
		/// Mensaje de error en caso de códigos erróneos de respuesta
		/// </summary>
		public string ErrorString { get; set; }

		/// <summary>
		/// Indica si el resultado de la operación es correcto o no.
		/// </summary>
		public virtual bool Error { get { return ResponseStatus != 200; } }
	}



	/// <summary>
	/// Data of one translation: besides the languages given in From and To, it keeps
	/// DetectedLanguage separately, and TranslatedText sits next to the inherited Text.
	/// </summary>
	public class Translation : GoogleTranslatorCommon
	{
		public GoogleLanguage From { get; set; }
		public GoogleLanguage To { get; set; }
		public ContentType ContentType { get; set; }
		public string TranslatedText { get; set; }
		public GoogleLanguage DetectedLanguage { get; set; }
	}


	public class Detection : GoogleTranslatorCommon
	{
		public GoogleLanguage DetectedLanguage { get; set; }

		/// <summary>
		/// Confidence and Reliable are stored as given; nothing here checks their range or ties
		/// them together.
		/// </summary>
		public double Confidence { get; set; }

		public bool Reliable { get; set; }
	}




	/// <summary>
	/// Representa un idioma del catálogo manejado por el servicio de traducción de Google.
	/// </summary>
	public class GoogleLanguage
	{
		public string ISO { get; set; }
		/// <summary>
		/// Private setter: only the catalogue in AvailableLanguages fills it, so a language created
		/// elsewhere has a null EnglishName.
		/// </summary>
		public string EnglishName { get; private set; }
		public string LocalName
		{
			get
			{
				// DisplayName is given in the language of the platform's installed resources, not
				// in the language itself; if a code has no matching culture, or ISO is null, the
				// constructor throws and the English name is returned.
				try { return new CultureInfo(ISO).DisplayName; }
				catch { return EnglishName; }
			}
		}

		/// <summary>
		/// Builds a new array on every call, so callers can change the entries without affecting
		/// later calls. The first six entries come first, then most follow in alphabetical order of
		/// English name, with Haitian Creole and Yiddish at the end.
		/// </summary>
		public static GoogleLanguage[] AvailableLanguages()
		{
			return new GoogleLanguage[]
			{
				new GoogleLanguage() { ISO = "en", EnglishName = "English" },
				new GoogleLanguage() { ISO = "es", EnglishName = "Spanish" },
				new GoogleLanguage() { ISO = "ca", EnglishName = "Catalan" },
				new GoogleLanguage() { ISO = "gl", EnglishName = "Galician" },
				new GoogleLanguage() { ISO = "eu", EnglishName = "Euskera" },
				new GoogleLanguage() { ISO = "de", EnglishName = "German" },
				new GoogleLanguage() { ISO = "af", EnglishName = "Afrikaans" },
				new GoogleLanguage() { ISO = "sq", EnglishName = "Albanian" },
				new GoogleLanguage() { ISO = "ar", EnglishName = "Arabic" },
				new GoogleLanguage() { ISO = "be", EnglishName = "Belarusian" },
				new GoogleLanguage() { ISO = "bg", EnglishName = "Bulgarian" },
				new GoogleLanguage() { ISO = "zh-CN", EnglishName = "Chinese (Simplified)" },
				new GoogleLanguage() { ISO = "zh-TW", EnglishName = "Chinese (Traditional)" },
				new GoogleLanguage() { ISO = "hr", EnglishName = "Croatian" },
				new GoogleLanguage() { ISO = "cs", EnglishName = "Czech" },
				new GoogleLanguage() { ISO = "da", EnglishName = "Danish" },
				new GoogleLanguage() { ISO = "nl", EnglishName = "Dutch" },
				new GoogleLanguage() { ISO = "et", EnglishName = "Estonian" },
				new GoogleLanguage() { ISO = "tl", EnglishName = "Filipino" },
				new GoogleLanguage() { ISO = "fi", EnglishName = "Finnish" },
				new GoogleLanguage() { ISO = "fr", EnglishName = "French" },
				new GoogleLanguage() { ISO = "el", EnglishName = "Greek" },
				new GoogleLanguage() { ISO = "iw", EnglishName = "Hebrew" },
				new GoogleLanguage() { ISO = "hi", EnglishName = "Hindi" },
				new GoogleLanguage() { ISO = "hu", EnglishName = "Hungarian" },
				new GoogleLanguage() { ISO = "is", EnglishName = "Icelandic" },
				new GoogleLanguage() { ISO = "id", EnglishName = "Indonesian" },
				new GoogleLanguage() { ISO = "ga", EnglishName = "Irish" },
				new GoogleLanguage() { ISO = "it", EnglishName = "Italian" },
				new GoogleLanguage() { ISO = "ja", EnglishName = "Japanese" },
				new GoogleLanguage() { ISO = "ko", EnglishName = "Korean" },
				new GoogleLanguage() { ISO = "lv", EnglishName = "Latvian" },
				new GoogleLanguage() { ISO = "lt", EnglishName = "Lithuanian" },
				new GoogleLanguage() { ISO = "mk", EnglishName = "Macedonian" },
				new GoogleLanguage() { ISO = "ms", EnglishName = "Malay" },
				new GoogleLanguage() { ISO = "mt", EnglishName = "Maltese" },
				new GoogleLanguage() { ISO = "no", EnglishName = "Norwegian" },
				new GoogleLanguage() { ISO = "fa", EnglishName = "Persian" },
				new GoogleLanguage() { ISO = "pl", EnglishName = "Polish" },
				new GoogleLanguage() { ISO = "pt", EnglishName = "Portuguese" },
				new GoogleLanguage() { ISO = "ro", EnglishName = "Romanian" },
				new GoogleLanguage() { ISO = "ru", EnglishName = "Russian" },
				new GoogleLanguage() { ISO = "sr", EnglishName = "Serbian" },
				new GoogleLanguage() { ISO = "sk", EnglishName = "Slovak" },
				new GoogleLanguage() { ISO = "sl", EnglishName = "Slovenian" },
				new GoogleLanguage() { ISO = "sw", EnglishName = "Swahili" },
				new GoogleLanguage() { ISO = "sv", EnglishName = "Swedish" },
				new GoogleLanguage() { ISO = "th", EnglishName = "Thai" },
				new GoogleLanguage() { ISO = "tr", EnglishName = "Turkish" },
				new GoogleLanguage() { ISO = "uk", EnglishName = "Ukrainian" },
				new GoogleLanguage() { ISO = "vi", EnglishName = "Vietnamese" },
				new GoogleLanguage() { ISO = "cy", EnglishName = "Welsh" },
				new GoogleLanguage() { ISO = "ht", EnglishName = "Haitian Creole" },
				new GoogleLanguage() { ISO = "yi", EnglishName = "Yiddish" },
			};
		}
	}
}
