/*
 * Runs the program as a single instance through the Visual Basic application framework. Start
 * makes a file argument absolute and calls Run. In the first process, OnStartup creates the Main
 * window and runs its message loop. Later launches arrive in that process at
 * OnStartupNextInstance, which activates the window and loads their file. The shared _mainWindow
 * field is also read by AddInfoUncaughtException, which copies descriptions of the window and its
 * documents into an exception's Data.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;
using System.Windows.Forms;
using Chuletas.ErrorHandling;
using Chuletas.UI;

namespace Chuletas
{
    internal class SingleInstanceApplicationManager : WindowsFormsApplicationBase
    {
        private static Main _mainWindow;

        protected SingleInstanceApplicationManager()
        {
            IsSingleInstance = true;
        }

        protected override bool OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            _mainWindow = e.CommandLine.Count > 0 ? new Main(e.CommandLine[0]) : new Main(null);
            // Later launches are handed to the main form's thread, once the form exists.
            MainForm = _mainWindow;

            Application.Run(_mainWindow);

            // Application.Run returns only after the main window closes. Returning false then
            // stops the framework from going on to its own run step, so the program ends.
            return false;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            base.OnStartupNextInstance(e);

            // A launch that arrives before OnStartup has created the window finds the field null
            // and gets the error message instead.
            if (_mainWindow != null)
            {
                _mainWindow.Activate();
                if (e.CommandLine != null && e.CommandLine.Count > 0)
                {
                    _mainWindow.LoadFile(e.CommandLine[0]);
                }
            }
            else
            {
                ShowCantStartRunningInstanceError();
            }
        }

        public static void Start(string[] args)
        {
            // A later launch hands its arguments to the first process, which has its own working
            // folder, so a relative file path is made absolute here.
            if (args.Length > 0 && System.IO.File.Exists(args[0]))
                args[0] = System.IO.Path.GetFullPath(args[0]);
            var application = new SingleInstanceApplicationManager();
            application.Run(args);
        }

        public static void ShowCantStartRunningInstanceError()
        {
            MessageBox.Show(MultiLang.ml.ml_string(891, "Hay otra instancia de la aplicación en ejecución pero ésta no responde. Por favor, vuelva a intentarlo en unos instantes."), "Error");
        }

        public static void AddInfoUncaughtException(ErrorInfo error)
        {
            // Each detail is read in its own try block. If one fails, for example because
            // _mainWindow is null, only a null value is stored under that key and the other
            // details are still collected.
            try
            {
                error.Exception.Data.Add("MainWindow", _mainWindow.ToString());
            }
            catch
            {
                error.Exception.Data.Add("MainWindow", null);
            }
            try
            {
                error.Exception.Data.Add("CurrentEditor", _mainWindow.CurrentEditor.ToString());
            }
            catch
            {
                error.Exception.Data.Add("CurrentEditor", null);
            }
            try
            {
                var documents = _mainWindow.Documents;
                for (int i = 0; i < documents.Length; i++)
                {
                    string key = null;
                    try
                    {
                        // Keys number the documents from zero and mark the current one. For
                        // example, "Document1 (Current)" is the second document when it is the
                        // current one.
                        key = String.Format("Document{0}{1}", i, documents[i] == _mainWindow.CurrentDocument ? " (Current)" : "");
                        error.Exception.Data.Add(key, documents[i].ToString());
                    }
                    catch
                    {
                        // key stays null when building it failed, and then no entry is added for
                        // that document.
                        if (key != null)
                        {
                            error.Exception.Data.Add(key, null);
                        }
                    }
                }
            }
            catch { }
        }
    }
}
