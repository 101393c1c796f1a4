using System;
using System.Collections;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Web;

namespace Google.Translator {
	public class GoogleTranslator : IDisposable {
		#region Constants

		/// <summary>
		/// Url to the Translate API.
		/// </summary>
		private const string TranslationUrl = "http://ajax.googleapis.com/ajax/services/language/translate";

		/// <summary>
		/// Url to the Detect API.
		/// </summary>
		private const string DetectionUrl = "http://ajax.googleapis.com/ajax/services/language/detect?q={0}&v=1.0";

		#endregion // Constants

		#region Public Properties

		/// <summary>
		/// Gets or sets whether the current async request will cancel the last one if the last requests is waiting for a respons
		/// </summary>
		public bool CancelLastTranslations { get; set; }

		#endregion // Public Properties

		#region Events

		/// <summary>
		/// Fires when an async translation has finished.
		/// </summary>
		public event TranslationCompleteEventHandler TranslationCompleted;

		/// <summary>
		/// Fires when an async language detection has finished.
		/// </summary>
		public event DetectionCompleteEventHandler DetectionCompleted;

		#endregion // Events

		#region Constructors and Destructors

		/// <summary>
		/// Creates a new instance of the Google Translator class.
		/// </summary>
		public GoogleTranslator() {
			// Defaults to true, so each new async call replaces the one still in flight unless
			// callers turn this off.
			this.CancelLastTranslations = true;
		}

		#endregion // Constructors and Destructors

		#region Public Methods

		/// <summary>
		/// Translates text to another language.
		/// </summary>
		/// <param name="text">Text to be translated</param>
		/// <param name="to">The language you want the text to be translated to</param>
		/// <returns>The translation of the text</returns>
		public Translation Translate(string text, string to) {
			return this.Translate(text, string.Empty, to, ContentType.Text);
		}

		/// <summary>
		/// Translates text from one language to another.
		/// </summary>
		/// <param name="text">Text to be translated</param>
		/// <param name="from">The language you want the text to be translated from</param>
		/// <param name="to">The language you want the text to be translated to</param>
		/// <param name="contentType">The type of content the text is (HTML or Plain Text)</param>
		/// <returns>The translation of the text</returns>
		public Translation Translate(string text, string from, string to, ContentType contentType = ContentType.Text) {
			return this.Translate(text, from, to, contentType, false);
		}

		/// <summary>
		/// Translates text based on the translation object.
		/// </summary>
		/// <param name="translation">The translation you wish to complete</param>
		/// <returns></returns>
		public Translation Translate(Translation translation) {
			return this.Translate(translation, false);
		}

		/// <summary>
		/// Async translation of text to another language.
		/// </summary>
		/// <param name="text">Text to be translated</param>
		/// <param name="to">The language you want the text to be translated to</param>
		public void TranslateAsync(string text, string to) {
			this.TranslateAsync(text, string.Empty, to, ContentType.Text);
		}

		/// <summary>
		/// Async translation of text from one language to another.
		/// </summary>
		/// <param name="text">Text to be translated</param>
		/// <param name="from">The language you want the text to be translated from</param>
		/// <param name="to">The language you want the text to be translated to</param>
		/// <param name="contentType">The type of content the text is (HTML or Plain Text)</param>
		public void TranslateAsync(string text, string from, string to, ContentType contentType = ContentType.Text) {
			this.Translate(text, from, to, contentType, true);
		}

		/// <summary>
		/// Translates text from one language to another.
		/// </summary>
		/// <param name="text">Text to be translated</param>
		/// <param name="from">The language you want the text to be translated from</param>
		/// <param name="to">The language you want the text to be translated to</param>
		/// <param name="contentType">The type of content the text is (HTML or Plain Text)</param>
		/// <param name="async">Is this an async translation?</param>
		/// <returns>The translation of the text</returns>
		private Translation Translate(string text, string from, string to, ContentType contentType, bool async) {
			return this.Translate(new Translation {
				Text = text,
				From = string.IsNullOrEmpty(from) ? null : new GoogleLanguage { ISO = from },
				To = new GoogleLanguage { ISO = to },
				ContentType = contentType
			}, async);
		}

		/// <summary>
		/// Async translation of text based on the translation object.
		/// </summary>
		/// <param name="translation">The translation you wish to complete</param>
		public void TranslateAsync(Translation translation) {
			this.Translate(translation, true);
		}

		/// <summary>
		/// Detects the language of the provided text.
		/// </summary>
		/// <param name="text">Text you wish to discover it's language</param>
		/// <returns>The detected language object with its accompanying probability</returns>
		public Detection DetectLanguage(string text) {
			return this.DetectLanguage(text, false);
		}

		/// <summary>
		/// Async detection of a text language.
		/// </summary>
		/// <param name="text">Text you wish to discover it's language</param>
		public void DetectLanguageAsync(string text) {
			this.DetectLanguage(text, true);
		}

		/// <summary>
		/// Cancel the current asynchronous request
		/// </summary>
		public void CancelAsync() {
			// IsBusy guards against cancelling a client that is idle or was never created; only
			// the last stored async client is affected.
			if (this._webClient != null && this._webClient.IsBusy) {
				this._webClient.CancelAsync();
			}
		}

		#endregion // Public Methods

		#region Core Methods

		/// <summary>
		/// Translates text from one language to another.
		/// </summary>
		/// <param name="translation">The translation you wish to complete</param>
		/// <param name="async">Is this an async translation?</param>
		/// <returns></returns>
		private Translation Translate(Translation translation, bool async) {
			try {
				if (async && this.CancelLastTranslations) {
					// Only the newest async request is tracked in _webClient, so cancelling here
					// stops the previous pending request before the field is overwritten.
					// Synchronous calls never cancel anything.
					this.CancelAsync();
				}
				NameValueCollection values = new NameValueCollection {
					{ "q", translation.Text },
					{ "langpair", string.Format("{0}|{1}", translation.From != null ? translation.From.ISO : string.Empty, translation.To.ISO) },
					{ "format", translation.ContentType.ToString().ToLower() },
					{ "v", "1.0" },
				};

				WebClient webClient = new WebClient { Encoding = Encoding.UTF8 };

				if (async) {
					// Only async clients are stored; CancelAsync and Dispose act on this most
					// recent one, and any earlier still-running client cannot be reached any more.
					this._webClient = webClient;
					webClient.UploadValuesCompleted += (sender, e) =>
						{
							if (!e.Cancelled) {
								// The lambda passes the request's own Translation through
								// UserState, so the event reports the object this call created
								// even after a later call has replaced _webClient. A cancelled
								// request never raises TranslationCompleted.
								this.DownloadTranslationCompleted((Translation)e.UserState, e.Error == null ? (object)e.Result : e.Error, true);
							}
							webClient.Dispose();
						};
					webClient.UploadValuesAsync(new Uri(TranslationUrl), "POST", values, translation);
				}
				else {
					byte[] result;
					using (webClient)
						result = webClient.UploadValues(new Uri(TranslationUrl), "POST", values);
					this.DownloadTranslationCompleted(translation, result, false);
				}
			}
			catch (Exception ex) {
				// A failure while building or sending the request is stored on the translation as
				// ErrorString instead of being thrown, and no event is raised for it, even on the
				// async path.
				this.DownloadTranslationCompleted(translation, ex, false);
			}

			return translation;
		}

		/// <summary>
		/// Handles the response from the translation method.
		/// </summary>
		/// <param name="translation">The translation being processed</param>
		/// <param name="result">Return result from the response</param>
		/// <param name="invokeEvent">Should the translation completed event be fired?</param>
		private void DownloadTranslationCompleted(Translation translation, object result, bool invokeEvent) {
			// if the result is an array, the translation was successful, otherwise failure
			if (result is byte[]) {
				try {
					string json = Encoding.UTF8.GetString((byte[])result);
					Hashtable values = (Hashtable)JSON.JsonDecode(json);
					// responseDetails and responseStatus are read before responseData, so a reply
					// without data still records the service's status and message; a missing
					// responseStatus throws here and ends up as ErrorString.
					translation.ErrorString = values["responseDetails"] as string;
					// The decoder yields numbers as double, so the value is unboxed as double and
					// then narrowed, e.g. 200.0 becomes 200; casting the boxed value straight to
					// int would throw.
					translation.ResponseStatus = (int)(double)values["responseStatus"];

					Hashtable responseData = (Hashtable)values["responseData"];
					if (responseData != null) {
						translation.TranslatedText = responseData["translatedText"] as string;
						string detectedSourceLanguage = responseData["detectedSourceLanguage"] as string;

						// find the detected language
						if (!string.IsNullOrEmpty(detectedSourceLanguage)) {
							foreach (GoogleLanguage language in GoogleLanguage.AvailableLanguages()) {
								// The ISO match ignores case; when no known language matches,
								// DetectedLanguage keeps its earlier value.
								if (string.Compare(language.ISO, detectedSourceLanguage, true) == 0) {
									translation.DetectedLanguage = language;
									break;
								}
							}
						}
					}
				}
				catch (Exception ex) {
					translation.ErrorString = ex.Message;
				}
			}
			else { // error occurred during the translation
				// Any result other than a byte array is taken to be an Exception; the async path
				// passes e.Error here when the upload failed.
				Exception exception = (Exception)result;
				translation.ErrorString = exception.Message;
			}

			// The event fires only on the async path and after all fields are filled in; it runs
			// on whatever thread WebClient uses for completion.
			if (invokeEvent && this.TranslationCompleted != null) {
				this.TranslationCompleted(translation);
			}
		}

		/// <summary>
		/// Gets the language of the provided text.
		/// </summary>
		/// <param name="text">Text you wish to discover its language</param>
		/// <param name="async">Is this an async detection?</param>
		/// <returns>The detected language object with its accompanying probability</returns>
		public Detection DetectLanguage(string text, bool async) {
			// Detection shares _webClient and CancelLastTranslations with translation, so a new
			// async detection also cancels a pending async translation and the reverse.
			if (async && this.CancelLastTranslations) {
				this.CancelAsync();
			}
			// The text is URL-encoded into the query string, so every character of it travels in
			// the GET url.
			string url = string.Format(DetectionUrl, HttpUtility.UrlEncode(text));

			// create a detection object used to save the detection response
			Detection detection = new Detection { Text = text };

			WebClient webClient = new WebClient { Encoding = Encoding.UTF8 };

			if (async) {
				this._webClient = webClient;
				webClient.DownloadStringCompleted += (sender, e) => {
					if (!e.Cancelled) {
						this.DownloadDetectionCompleted((Detection)e.UserState, e.Error == null ? (object)e.Result : e.Error, true);
					}
					webClient.Dispose();
				};
				webClient.DownloadStringAsync(new Uri(url), detection);
			}
			else {
				// Unlike Translate, the synchronous path has no try/catch, so network errors
				// thrown by DownloadString reach the caller.
				string result;
				using (webClient)
					result = webClient.DownloadString(url);
				this.DownloadDetectionCompleted(detection, result, false);
			}

			return detection;
		}

		/// <summary>
		/// Handles the response from the detection method.
		/// </summary>
		/// <param name="detection"></param>
		/// <param name="result"></param>
		/// <param name="invokeEvent">Should the detection completed event be fired?</param>
		private void DownloadDetectionCompleted(Detection detection, object result, bool invokeEvent) {
			// if the result is a JSON string then the detection was successful, otherwise failure
			if (result is string) {
				try {
					// The decoder yields numbers as double and booleans as bool, hence the
					// unboxing casts below; a missing or differently typed field throws and is
					// caught as ErrorString.
					Hashtable values = (Hashtable)JSON.JsonDecode(result.ToString());
					detection.ErrorString = values["responseDetails"] as string;
					detection.ResponseStatus = (int)(double)values["responseStatus"];

					Hashtable responseData = (Hashtable)values["responseData"];
					if (responseData != null) {
						detection.Reliable = (bool)responseData["isReliable"];
						detection.Confidence = (double)responseData["confidence"];
						string isoCode = responseData["language"] as string;

						// find the language
						foreach (GoogleLanguage language in GoogleLanguage.AvailableLanguages()) {
							if (string.Compare(language.ISO, isoCode, true) == 0) {
								detection.DetectedLanguage = language;
								break;
							}
						}
					}
				}
				catch (Exception ex) {
					detection.ErrorString = ex.Message;
					// A parse failure clears any language already matched, so a detection that
					// carries an error never also reports a language.
					detection.DetectedLanguage = null;
				}
			}
			else { // error occurred during the detection
				// Any non-string result is taken to be an Exception, which the async path supplies
				// from e.Error.
				Exception exception = (Exception)result;
				detection.ErrorString = exception.Message;
			}

			if (invokeEvent && this.DetectionCompleted != null) {
				this.DetectionCompleted(detection);
			}
		}

		#endregion // Core Methods


		#region Private Instance Fields

		private WebClient _webClient;

		#endregion


		#region IDisposable Members

		/// <summary>
		/// Disposes any async objects.
		/// </summary>
		public void Dispose() {
			// Cancels the pending async request and releases its client; each other client is
			// released when its request ends.
			this.CancelAsync();
			if (this._webClient != null)
				this._webClient.Dispose();
		}

		#endregion // IDisposable Members
	}

}
