/*
 * Runs a live translation window. A one-second timer set up in the designer checks the source text
 * box, and when its text differs from the last request it sends either a translation or a language
 * detection through the one GoogleTranslator. TranslationCompleted and DetectionCompleted write
 * the results into the heading and the read-only result box. Changing the mode or either language
 * clears the remembered text and calls the tick handler at once, so the current text is sent again
 * without waiting for the timer. The translator is disposed when the form closes.
 */
namespace Chuletas.UI
{
    using System;
    using System.Windows.Forms;
    using Google.Translator;
    using MultiLang;

    /// <summary>
    /// Formulario destinado a mostrar el traductor.
    /// </summary>
    internal partial class Translator : BaseForm
    {
        /// <summary>
        /// Text of the latest request. The tick handler sends only when the box differs from it, so
        /// an unchanged text is not sent again.
        /// </summary>
        private string _lastProcessedText = string.Empty;

        private readonly GoogleTranslator _translator;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="Translator"/>.
        /// </summary>
        public Translator()
        {
            InitializeComponent();

            this._translator = new GoogleTranslator { CancelLastTranslations = true };
            this._translator.TranslationCompleted += this.TranslationCompleted;
            this._translator.DetectionCompleted += this.DetectionCompleted;

            // Added before the languages, so it is the first source entry. It is a string and not
            // a GoogleLanguage, so when it is chosen, From becomes null in the tick handler.
            from.Items.Add(ml.ml_string(758, "Detectar automáticamente"));

            foreach (var language in GoogleLanguage.AvailableLanguages())
            {
                from.Items.Add(language);
                to.Items.Add(language);

                // Spanish and English are preselected by ISO code as source and target.
                if (language.ISO == "es") from.SelectedItem = language;
                else if (language.ISO == "en") to.SelectedItem = language;
            }
        }

        private void UpdateTranslationMode(object sender, EventArgs e)
        {
            this.panelTranslationSettings.Visible = bTranslate.Checked;
            // An empty marker makes the next check differ from any non-empty text, so the current
            // text is sent again in the new mode. With an empty box nothing is sent.
            this._lastProcessedText = string.Empty;
            this.TimerTick(null, null);
        }

        private void TimerTick(object sender, EventArgs e)
        {
            if (originalText.Text != this._lastProcessedText)
            {
                // The trailing dots mark a pending request. They are added only once, even if
                // several ticks send requests before a result arrives.
                if (!resultText.Text.EndsWith("..."))
                    resultText.Text += "...";
                if (bTranslate.Checked)
                {
                    var t = new Translation
                        {
                            Text = originalText.Text,
                            From = from.SelectedItem as GoogleLanguage,
                            To = to.SelectedItem as GoogleLanguage,
                        };
                    this._translator.TranslateAsync(t);
                }
                else
                {
                    // Detection gets at most the first 1500 characters: a 4000-character text is
                    // cut to its first 1500.
                    var txt = originalText.TextLength > 1500 ?
                        originalText.Text.Substring(0, 1500) :
                        originalText.Text;
                    this._translator.DetectLanguageAsync(txt);
                }

                this._lastProcessedText = originalText.Text;
            }
        }

        private void FormClosedHandler(object sender, FormClosedEventArgs e)
        {
            this._translator.Dispose();
        }

        private void LanguagesChanged(object sender, EventArgs e)
        {
            // Swapping is enabled only when the source is a real language. With the detection
            // entry selected, the button stays disabled.
            this.bExchangeLanguages.Enabled = from.SelectedItem is GoogleLanguage;

            this._lastProcessedText = string.Empty;
            this.TimerTick(null, null);
        }

        private void TranslationCompleted(Translation translation)
        {
            string from;
            // A detected language takes precedence over the chosen source. With neither, the
            // heading shows a question mark.
            if (translation.DetectedLanguage != null)
            {
                from = translation.DetectedLanguage.LocalName + " " + ml.ml_string(759, "(Detectado automáticamente)");
            }
            else if (translation.From != null)
            {
                from = translation.From.LocalName;
            }
            else
            {
                from = "?";
            }

            kryptonGroupBox1.Values.Heading = string.Format(
                ml.ml_string(757, "Traducción del {0} al {1}"), from, translation.To.LocalName);

            if (translation.Error)
            {
                resultText.Text = string.Format(ml.ml_string(756, "Ha ocurrido un error al hallar la traducción ({0})"), translation.ErrorString);
            }
            else
            {
                resultText.Text = translation.TranslatedText;
            }
        }

        private void bExchangeLanguages_Click(object sender, EventArgs e)
        {
            var t = from.SelectedItem;
            from.SelectedItem = to.SelectedItem;
            to.SelectedItem = t;
        }

        private void DetectionCompleted(Detection detection)
        {
            kryptonGroupBox1.Values.Heading = ml.ml_string(755, "Resultado de la detección");

            var isReliable = detection.Reliable ? ml.ml_string(478, "Sí") : ml.ml_string(480, "No");
            if (detection.Error)
            {
                resultText.Text = string.Format(ml.ml_string(754, "Ha ocurrido un error al detectar el idioma original: {0}"), detection.ErrorString);
            }
            else
            {
                // Confidence is scaled to a whole percentage: 0.874 becomes 87.4 and rounds to 87.
                resultText.Text = string.Format(ml.ml_string(760, "Idioma detectado: {0} ({1})\r\n" +
                                                    "Precisión: {2}%\r\n" +
                                                    "Resultado fiable: {3}"),
                                                         detection.DetectedLanguage != null ? detection.DetectedLanguage.ISO : "?",
                                                         detection.DetectedLanguage != null ? detection.DetectedLanguage.LocalName : "?",
                                                         Math.Round(detection.Confidence * 100, 0),
                                                         isReliable);
            }
        }
    }
}
