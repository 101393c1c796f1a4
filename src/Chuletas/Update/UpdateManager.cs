/*
 * Checks a remote update description on a background worker, then shows the outcome to the user
 * and, when the user accepts or the update is mandatory, downloads an installer, starts it and
 * closes the program's forms. CheckUpdateAsync downloads and deserializes the file off the UI
 * thread and raises UpdateCheckCompleted with either the parsed information or the caught error. A
 * caller can hand those event args to HandleUpdateCheck, which picks the dialog from the result
 * type and calls DoUpdate. DoUpdate hands a temporary file path to a DownloadProgressWindow, whose
 * completion callback runs the installer or reports the failure. CurrentVersion is the state these
 * steps share.
 */
namespace Chuletas.Update
{
    using System;
    using System.Text;
    using System.Net;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using System.Reflection;
    using System.IO;
    using System.Diagnostics;
    using System.Drawing;
    using MultiLang;


    /// <summary>
    /// Wrapper class to manage automatic updates.
    /// </summary>
    class UpdateManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateManager"/> class.
        /// </summary>
        public UpdateManager()
        {
            // The version comes from the executing assembly's metadata, not from Program.Version,
            // and callers may overwrite it because the setter is public.
            this.CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version;
        }


        /// <summary>
        /// Occurs when an update check has been completed.
        /// </summary>
        public event EventHandler<UpdateCheckCompletedEventArgs> UpdateCheckCompleted;


        /// <summary>
        /// Gets or sets the current version of the program.
        /// </summary>
        /// <value>The current version of the program.</value>
        public Version CurrentVersion
        {
            get;
            set;
        }


        /// <summary>
        /// Checks the update asynchronously.
        /// </summary>
        /// <param name="url">The URL where the remote update file is.</param>
        public void CheckUpdateAsync(string url)
        {
            // Each call creates its own worker, so overlapping checks each raise
            // UpdateCheckCompleted separately.
            BackgroundWorker bw = new BackgroundWorker();

            // Download and parse failures are caught here and stored in args.Error instead of
            // escaping the worker, so the completion step always receives a result object.
            bw.DoWork += (sender, e) =>
            {
                UpdateCheckCompletedEventArgs args = new UpdateCheckCompletedEventArgs(this);
                try
                {
                    // descarga del fichero
                    string data = null;
                    using (WebClient wc = new WebClient())
                    {
                        // Forcing UTF-8 makes non-ASCII text in the update file decode the same
                        // way whatever WebClient's default encoding is.
                        wc.Encoding = Encoding.UTF8;
                        data = wc.DownloadString(new Uri(url));
                        // deserializar
                        args.Information = UpdateInformation.Deserialize(data);
                    }
                }
                catch (Exception ex)
                {
                    args.Error = ex;
                }
                // The args travel to RunWorkerCompleted through e.Result.
                e.Result = args;
            };

            // When the worker is started from the UI thread, BackgroundWorker raises this on that
            // thread, so subscribers can touch forms; with no subscriber the result is dropped.
            bw.RunWorkerCompleted += (sender, e) =>
            {
                if (this.UpdateCheckCompleted != null)
                    this.UpdateCheckCompleted(this, (UpdateCheckCompletedEventArgs)e.Result);
            };

            bw.RunWorkerAsync();
        }


        /// <summary>
        /// Asks the user to update (if there is an update available).
        /// </summary>
        /// <param name="parent">The parent window of this action.</param>
        /// <param name="e">The <see cref="UpdateCheckCompletedEventArgs"/> instance containing the event data.</param>
        /// <param name="verbose">if set to <c>true</c> always display 'no updates available' dialogs.</param>
        public void HandleUpdateCheck(Form parent, UpdateCheckCompletedEventArgs e, bool verbose)
        {
            switch (e.ResultType)
            {
                case UpdateCheckResult.NewVersionAvailable:
                {
                    bool mandatory = new Version(e.Information.MinimumVersion) > this.CurrentVersion;

                    KryptonTaskDialog ktdMsg = new KryptonTaskDialog();
                    ktdMsg.WindowTitle = ml.ml_string(630, "Nueva versión disponible");
                    ktdMsg.MainInstruction = string.Format(ml.ml_string(766, "Disponible {0} {1}"), Program.ProgramName, e.Information.VersionName);
                    ktdMsg.Content = mandatory ? ml.ml_string(765, "Esta actualización es obligatoria para poder seguir usando la aplicación. Cuando pulses Aceptar, la nueva versión comenzará a descargarse automáticamente.") : ml.ml_string(764, "¿Quieres descargar esta nueva versión? Si aceptas, el programa se cerrará y se descargará la nueva versión automáticamente.");
                    
                    ktdMsg.FooterText = string.Format(ml.ml_string(763, "Versión actual: {0}"), this.CurrentVersion);
                    ktdMsg.AllowDialogClose = false;
                    ktdMsg.CommonButtons = mandatory ? TaskDialogButtons.OK : TaskDialogButtons.Yes | TaskDialogButtons.No;
                    ktdMsg.Icon = MessageBoxIcon.Information;
                    // Yes from the optional dialog and OK from the mandatory one both start the
                    // download, and No leaves the program as it is.
                    switch (ktdMsg.ShowDialog(parent))
                    {
                        case DialogResult.Yes:
                        case DialogResult.OK:
                            DoUpdate(e.Information, !mandatory);
                            break;
                    }
                    break;
                }

                case UpdateCheckResult.CurrentVersionIsUpdated:
                {
                    // Without verbose, an up-to-date result shows nothing, which suits silent
                    // background checks.
                    if (verbose)
                    {
                        KryptonTaskDialog ktdMsg = new KryptonTaskDialog();
                        ktdMsg.WindowTitle = string.Format(ml.ml_string(856, "{0} está actualizado"), Program.ProgramName);
                        ktdMsg.MainInstruction = ml.ml_string(762, "Ya tienes la última versión");
                        ktdMsg.CommonButtons = TaskDialogButtons.OK;
                        ktdMsg.Icon = MessageBoxIcon.Information;
                        ktdMsg.ShowDialog(parent);
                    }
                    break;
                }

                case UpdateCheckResult.Error:
                    // Errors are likewise silent unless verbose; the message uses e.Error, which
                    // the worker sets whenever the check fails.
                    if (verbose)
                    {
                        string message = string.Format(ml.ml_string(761, "Se ha producido un error al buscar las actualizaciones del programa: {0}\r\n\r\nPor favor dirígete a {1} y descarga la nueva versión manualmente."), e.Error.Message, Web.WebSync.Website);
                        KryptonMessageBox.Show(parent, message, ml.ml_string(483, "Error"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
            }
        }


        /// <summary>
        /// Downloads and 'installs' the specified build.
        /// </summary>
        /// <param name="information">The update information of the build to be downloaded.</param>
        /// <param name="supportCancelation">If the download can be cancelled or not.</param>
        private void DoUpdate(UpdateInformation information, bool supportCancelation)
        {
            // The random number keeps repeated downloads from reusing an existing file name, and
            // Random.Next never returns a negative value.
            string tempFile = Path.Combine(
                Path.GetTempPath(),
                string.Concat(Application.ProductName, "_setup", new Random().Next(), ".exe"));

            DownloadProgressWindow wndProgress = new DownloadProgressWindow();
            wndProgress.SupportCancelation = supportCancelation;
            wndProgress.DownloadCompleted += new AsyncCompletedEventHandler(DownloadUpdateCompleted);
            // Completion, success, failure or cancellation, is reported through
            // DownloadUpdateCompleted, which receives the progress window as sender.
            wndProgress.DownloadFile(information.DownloadUrl, tempFile);
        }

        
        private void DownloadUpdateCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // Rethrowing the download error and turning a cancellation into an exception sends
                // both to the single error dialog below.
                if (e.Error != null)
                    throw e.Error;
                if (e.Cancelled)
                    throw new Exception(ml.ml_string(770, "La descarga ha sido cancelada"));
                // The user state is run as a process, so the download must report the installer's
                // file path as its user state.
                Process.Start(e.UserState.ToString());
                // The loop runs backwards because closing a form removes it from OpenForms, and a
                // forward loop would skip entries.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    Application.OpenForms[i].Close();
            }
            catch (Exception ex)
            {
                // Informar del error
                KryptonTaskDialog ktdMsg = new KryptonTaskDialog();
                ktdMsg.WindowTitle = ml.ml_string(769, "Error al actualizar");
                ktdMsg.MainInstruction = ml.ml_string(769, "Error al actualizar");
                ktdMsg.Content = string.Format(ml.ml_string(768, "Se ha producido un error al descargar o instalar la actualización:\r\n{0}"), ex.Message);
                ktdMsg.FooterHyperlink = ml.ml_string(767, "Descargar manualmente la última versión");
                ktdMsg.FooterIcon = MessageBoxIcon.Information;
                ktdMsg.AllowDialogClose = false;
                ktdMsg.CommonButtons = TaskDialogButtons.OK;
                ktdMsg.Icon = MessageBoxIcon.Exclamation;
                // The footer link opens the project website so the user can fetch the installer by
                // hand after a failed update.
                ktdMsg.FooterHyperlinkClicked += (a, b) => ShellUtils.OpenWebBrowser(Web.WebSync.Website);
                // If the sender is not a Form, the as cast yields null and that null is passed as
                // the dialog's owner.
                ktdMsg.ShowDialog(sender as Form);
            }
            
        }
    }
}
