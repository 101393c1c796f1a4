/*
 * Walks a first-run user through choosing course, language and interface layout, and stores those
 * choices in the application settings. The constructor fills the three lists and preselects values
 * from the settings or the system culture. Selecting a layout refreshes its description text.
 * Accept writes the choices, saves the login credentials and settings, and closes the form.
 * Closing without a stored language still applies the selected one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using MultiLang;

namespace Chuletas.UI
{
    partial class Welcome : BaseForm
    {
        public Welcome() {
            InitializeComponent();
            userGuide.Url = "http://www.cydaro.example/help-guide/";
            Text = Title = string.Format(ml.ml_string(859, "¡Bienvenid@ a {0}!"), "Cydaro");
            cCourse.Items.AddRange(NameValueCollection<int, Web.WebCourse>.Available);
            cLanguage.Items.AddRange(NameValueCollection<string, Web.WebLanguage>.Available);
            cLayout.Items.AddRange(NameCollection<Layout>.Available);

            var prevLanguage = Properties.Settings.Default.ProgramLanguage;
            // Selecting an item raises SelectedIndexChanged on cLayout, so UpdateLayoutDescription
            // fills the description before the form is shown.
            UIHelpers.SelectComboBoxItem(cLayout, Chuletas.UI.Layout.GetByType(LayoutType.Chuletas6));
            UIHelpers.SelectComboBoxItem(cCourse, NameValueCollection<int, Web.WebCourse>.GetByValue(Properties.Settings.Default.DefaultCourse));
            // When no program language is stored, the culture's two-letter code is used, for
            // example "es" for a Spanish system; if no entry has that value, the selection is left
            // as is.
            UIHelpers.SelectComboBoxItem(cLanguage, NameValueCollection<string, Web.WebLanguage>.GetByValue(
                string.IsNullOrEmpty(prevLanguage)
                    ? CultureInfo.CurrentCulture.TwoLetterISOLanguageName
                    : prevLanguage));
        }

        private void bAccept_Click(object sender, EventArgs e) {
            // Each setting is written only when its list has a selection, so a list left empty
            // keeps the previously stored value.
            if (cCourse.SelectedItem != null)
            {
                Properties.Settings.Default.DefaultCourse = ((Web.WebCourse) cCourse.SelectedItem).Value;
            }

            if (cLanguage.SelectedItem != null)
            {
                Properties.Settings.Default.DefaultLanguage = ((Web.WebLanguage) cLanguage.SelectedItem).Value;
                // The interface language is switched only when a language manager entry shares the
                // chosen value; otherwise just the setting changes.
                var lang = NameValueCollection<string, LanguageManager>.GetByValue(
                    Properties.Settings.Default.DefaultLanguage);
                if (lang != null)
                {
                    LanguageManager.SetDefaultLanguage(lang.Value);
                    LanguageManager.LoadDefault();
                }
            }

            if (cLayout.SelectedItem != null)
                Properties.Settings.Default.LastLayout = (int) ((Layout) cLayout.SelectedItem).Type;

            // Settings are saved once, after the credentials, so every value changed above is
            // persisted together.
            loginData.SaveCredentials();
            Properties.Settings.Default.Save();
            Close();
        }

        private void UpdateLayoutDescription(object sender, EventArgs e)
        {
            var layout = cLayout.SelectedItem as Layout;
            // With no selection, or a layout type not listed below, the previous description text
            // stays.
            if (layout == null) return;
            switch (layout.Type)
            {
                case LayoutType.Chuletas6:
                    labelLayoutDescription.Text = string.Format(
                        ml.ml_string(854, "Interfaz por defecto de {0}. Usa esta opción si no sabes cual escoger."),
                        "Cydaro");
                    break;
                case LayoutType.Chuletas5:
                    labelLayoutDescription.Text = ml.ml_string(817,
                        "Interfaz empleada en la anterior versión, en la que todas las ventanas son flotantes.");
                    break;
                case LayoutType.Chuletator:
                    labelLayoutDescription.Text = ml.ml_string(816,
                        "Interfaz similar al antiguo Chuletator: solamente el editor de texto, la previsualización de la chuleta y un botón para añadir texto de colores.");
                    break;
                case LayoutType.TextEditor:
                    labelLayoutDescription.Text = string.Format(ml.ml_string(855,
                        "Utiliza este modo de trabajo si vas a usar {0} como un editor de texto normal. Oculta todos los botones relacionados con chuletas."),
                        "Cydaro");
                    break;
            }
        }

        private void Welcome_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including after Accept; it only acts when no default language
            // was stored, such as when the window is closed without accepting. The language is set
            // but not loaded or saved.
            if (string.IsNullOrEmpty(Properties.Settings.Default.DefaultLanguage) && cLanguage.SelectedItem != null)
            {
                LanguageManager.SetDefaultLanguage(((Web.WebLanguage)cLanguage.SelectedItem).Value);
            }
        }
    }
}
