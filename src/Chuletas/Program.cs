namespace Chuletas
{
    using System;
    using System.Windows.Forms;
    using Chuletas.ErrorHandling;
    using ComponentFactory.Krypton.Toolkit;

    static class Program
    {
        public const string ProgramName = "Cydaro";
        public const string Version = "6.0.2.0";
        public const string VersionName = "6";
        public const string BugTracker = "http://bugs.cheatsheets.example/bugs.php";

        /// <summary>
        /// The main entry point for the application
        /// It's a custom method since we need to do special stuff with args
        /// </summary>        
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles and text rendering must be set before any window is created, because
            // SetCompatibleTextRenderingDefault throws once one exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Started before the single-instance manager so failures during its startup are
            // already reported.
            ErrorHandler.Start(BugTracker, SingleInstanceApplicationManager.AddInfoUncaughtException);
            try
            {
                SingleInstanceApplicationManager.Start(args);
            }
            catch (Microsoft.VisualBasic.ApplicationServices.CantStartSingleInstanceException)
            {
                // Reached when this second launch cannot reach the instance that is already
                // running.
                SingleInstanceApplicationManager.ShowCantStartRunningInstanceError();
            }
        }
    }
}
