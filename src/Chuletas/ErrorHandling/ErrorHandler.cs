namespace Chuletas.ErrorHandling
{
    using System;
    using System.Collections.Specialized;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Clase destinada a facilitar el manejo de errores y excepciones.
    /// </summary>
    internal static class ErrorHandler
    {
        /// <summary>
        /// Start subscribes to both events every time it is called, so a second call reports each
        /// exception twice.
        /// </summary>
        private static string _trackerUrl;
        private static AddContextInfoCallback _contextInfoCallback;

        /// <summary>
        /// Inicializa el manejador de errores. Después de la inicialización se manejarán todas las excepciones no controladas que ocurran en el proceso y en los hilos lanzados, bien en mensajes independientes, bien como asociadas a otros hilos.
        /// </summary>
        /// <param name="trackerUrl">URL donde hay que escribir el informe.</param>
        public static void Start(string trackerUrl, AddContextInfoCallback callback = null)
        {
            _trackerUrl = trackerUrl;
            _contextInfoCallback = callback;

            // Covers exceptions on Windows Forms message-loop threads, which never terminate the
            // process here.
            Application.ThreadException += (sender, e) => HandleException(new ErrorInfo(e.Exception, false));

            // ExceptionObject need not be an Exception; anything else is wrapped in one with its text.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => HandleException(new ErrorInfo(e.ExceptionObject as Exception ?? new Exception(Convert.ToString(e.ExceptionObject)), e.IsTerminating));
        }

        private static void HandleException(ErrorInfo errorInfo)
        {
            // A failing context callback must not prevent the report dialog from showing.
            try
            {
                if (_contextInfoCallback != null)
                    _contextInfoCallback(errorInfo);
            }
            catch
            {
            }

            using (var er = new ErrorReport())
            {
                er.Load(errorInfo);

                Form mainForm = null;
                // Indexing throws when no form is open. The dialog is then shown without an owner.
                try { mainForm = Application.OpenForms[0]; }
                catch { }

                // A window of another thread can't own the dialog (exceptions of worker threads).
                if (mainForm != null && !mainForm.InvokeRequired)
                    er.ShowDialog(mainForm);
                else
                    er.ShowDialog();
            }
        }

        /// <summary>
        /// Envía el error al servidor.
        /// </summary>
        /// <param name="errorInfo">Información del error.</param>
        internal static void SendReport(ErrorInfo errorInfo)
        {
            // generamos el hash antes de enviar la información, ya que necesitamos que sea lo más específico posible
            var str = Application.ProductName + Application.ProductVersion + errorInfo.Exception;
            // Hashes product, version and the full exception text, so the same failure in the same
            // version gets the same ID. SHA-1 gives 20 bytes, which become 40 lowercase hex
            // characters.
            var bytes = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(str));

            StringBuilder hash = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                hash.Append(b.ToString("x2"));
            }

            try
            {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    var postData = new NameValueCollection
										   {
											   { "program", Application.ProductName + " " + Application.ProductVersion },
											   { "error", errorInfo.Exception.GetType().Name },
											   { "errorID", hash.ToString().ToLower() },
											   { "text", errorInfo.GenerateReport() }
										   };

                    // Only WebException is swallowed. Other exceptions from the upload reach the
                    // caller.
                    client.UploadValues(_trackerUrl, postData);
                }
            }
            catch (WebException)
            {
            }
        }
    }
}
