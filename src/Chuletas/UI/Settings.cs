/*
 * Settings dialog for the default course, default language, login credentials, automatic upload
 * and document analysis. The constructor fills the combo boxes and loads the stored values. Accept
 * writes them back, saves the credentials and persists the settings. Reset clears every setting,
 * cancels pending uploads and restarts the application.
 */
using System;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;
using Chuletas.Web;
using MultiLang;

namespace Chuletas.UI
{
    internal partial class Settings : BaseForm
    {
        #region Constructor

        public Settings()
        {
            InitializeComponent();

            // Custom initialization
            cCourse.Items.AddRange(WebCourse.Available);
            cLanguage.Items.AddRange(WebLanguage.Available);

            // If the stored value matches no item, the selection depends on
            // UIHelpers.SelectComboBoxItem.
            UIHelpers.SelectComboBoxItem<WebCourse>(cCourse, WebCourse.GetByValue(Properties.Settings.Default.DefaultCourse));
            UIHelpers.SelectComboBoxItem<WebLanguage>(cLanguage, WebLanguage.GetByValue(Properties.Settings.Default.DefaultLanguage));
            cAnalyzeText.Checked = Properties.Settings.Default.UseDocumentAnalyzer;
            cAutoUpload.Checked = Properties.Settings.Default.UploadDocuments;

            // Setting Checked only raises CheckedChanged when the value changes, so the handler is
            // called directly to set the enabled state in every case.
            cAutoUpload_CheckedChanged(this, EventArgs.Empty);
        }

        #endregion

        #region UI events

        private void cAutoUpload_CheckedChanged(object sender, EventArgs e)
        {
            // The analysis option only matters when uploads are on. Main's ValidateDocument skips
            // analysis when uploading is off, unless forced.
            cAnalyzeText.Enabled = cAutoUpload.Checked;
        }

        private void bAccept_Click(object sender, EventArgs e)
        {
            // With nothing selected, the course is stored as 0 and the language as null.
            Properties.Settings.Default.DefaultCourse = cCourse.SelectedItem != null ? ((WebCourse) cCourse.SelectedItem).Value : 0;
            Properties.Settings.Default.DefaultLanguage = cLanguage.SelectedItem != null ? ((WebLanguage) cLanguage.SelectedItem).Value : null;            
            loginData.SaveCredentials();

            Properties.Settings.Default.UploadDocuments = cAutoUpload.Checked;
            Properties.Settings.Default.UseDocumentAnalyzer = cAnalyzeText.Checked;
            Properties.Settings.Default.Save();
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bResetSettings_Click(object sender, EventArgs e)
        {
            if (KryptonMessageBox.Show(this, ml.ml_string(474, "¿Estas seguro de que quieres borrar toda la configuración del programa?\nLa aplicación se reiniciará, y al volver a iniciarse será como la primera vez que la ejecutaste."), ml.ml_string(473, "Confirmación"),
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                Properties.Settings.Default.Reset();
                // The flag is set after Reset, so it survives the reset and is saved with the
                // defaults.
                Properties.Settings.Default.ConfigReset = true;
                Properties.Settings.Default.Save();
                UploadQueue.Clear(); // Cancel all uploads
                
                try
                {
                    FormCollection forms = Application.OpenForms;
                    // Closing a form removes it from OpenForms, so walking from the last index
                    // down keeps the remaining indices valid.
                    for (int i = forms.Count - 1; i >= 0; i--)
                    {
                        forms[i].Close();
                        Application.DoEvents(); // Allow the form to close (event pipeline ok)
                    }

                    Application.Restart();
                }
                catch
                {
                    // If closing the forms throws, the restart is tried again. A second failure is
                    // ignored.
                    try
                    {
                        Application.Restart();
                    }
                    catch
                    {}
                }

            }
        }
        #endregion
    }
}
