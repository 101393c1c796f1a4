/*
 * Modeless window that downloads one file asynchronously with WebClient and updates a progress bar
 * and a kilobyte count as data arrives. SupportCancelation shows or hides a Cancel button that
 * cancels the running download. When the download ends, whether it succeeded, was cancelled or
 * failed, the window hides, raises DownloadCompleted with the error, the cancellation flag and the
 * local path, and then closes itself.
 */
namespace Chuletas.Update
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the download of a file with its progress and, when allowed, a button to cancel it.
    /// </summary>
    class DownloadProgressWindow : Form
    {
        private readonly Label _label;
        private readonly ProgressBar _progress;
        private readonly Button _cancel;
        /// <summary>
        /// Kept for the progress format string used while downloading.
        /// </summary>
        private readonly ComponentResourceManager _resources;
        /// <summary>
        /// Non-null only while a download runs; the Cancel handler checks it before cancelling.
        /// </summary>
        private WebClient _client;

        /// <summary>
        /// Occurs when the download ends; the sender is this window, UserState the local path.
        /// </summary>
        public event AsyncCompletedEventHandler DownloadCompleted;

        public DownloadProgressWindow()
        {
            _resources = new ComponentResourceManager(typeof(DownloadProgressWindow));
            Text = _resources.GetString("$this.Text");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // The window has no close box; when the Cancel button is visible, it is the only
            // control that stops the download.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 92);
            _label = new Label { Location = new Point(12, 10), AutoSize = true, Text = _resources.GetString("_label.Text") };
            _progress = new ProgressBar { Location = new Point(12, 32), Size = new Size(336, 20) };
            _cancel = new Button { Text = MultiLang.ml.ml_string(57, "Cancelar"), Location = new Point(273, 60), Visible = false };
            _cancel.Click += (sender, e) => { if (_client != null) _client.CancelAsync(); };
            Controls.AddRange(new Control[] { _label, _progress, _cancel });
        }

        /// <summary>Whether the user may cancel the download.</summary>
        public bool SupportCancelation
        {
            get { return _cancel.Visible; }
            set { _cancel.Visible = value; }
        }

        /// <summary>Shows the window and downloads url to localPath.</summary>
        public void DownloadFile(string url, string localPath)
        {
            Show();
            _client = new WebClient();
            _client.DownloadProgressChanged += (sender, e) =>
            {
                // Clamped because setting ProgressBar.Value outside 0–100 throws.
                _progress.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
                // Shows the bytes received in kilobytes by integer division; for example, 1536000
                // bytes shows as 1500.
                _label.Text = string.Format(_resources.GetString("_label.Progress"), e.BytesReceived / 1024);
            };
            _client.DownloadFileCompleted += (sender, e) =>
            {
                _client.Dispose();
                // Clearing _client makes a late Cancel click do nothing.
                _client = null;
                Hide();
                if (DownloadCompleted != null)
                    DownloadCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, localPath));
                // Subscribers run while the window is hidden but not yet closed.
                Close();
            };
            _client.DownloadFileAsync(new Uri(url), localPath, localPath);
        }
    }
}
