using System;
using ComponentFactory.Krypton.Toolkit;
using MultiLang;

namespace Chuletas.UI
{
    /// <summary>
    /// Dialog to compress the text of a document. 
    /// </summary>
    partial class TextCompression : BaseForm
    {
        /// <summary>
        /// Captured once in the constructor, so every preview compresses this snapshot and not the
        /// editor's later state.
        /// </summary>
        private readonly string _bodyHtml;
        private readonly TextCompressor _compressor;
        private readonly DocumentWorkspace _workspace;
        private readonly BackgroundOperation<CompressionLevel, string> _worker;

        /// <summary>
        /// Constructs a new instance of <see cref="TextCompression"/> class.
        /// </summary>
        /// <param name="workspace">The workspace where the document to be compressed is.</param>
        public TextCompression(DocumentWorkspace workspace) {
            InitializeComponent();

            _workspace = workspace;
            _bodyHtml = _workspace.CurrentEditor.BodyHTML;

            previewWebBrowser.Style = _workspace.CurrentEditor.Style;
            _worker = new BackgroundOperation<CompressionLevel, string> { Delay = 500 };
            _worker.DoWork += CompressHtml;
            _worker.BeforeDoWork += BeforeCompress;
            _worker.OperationCompleted += CompressCompleted;

            _compressor = new TextCompressor {Language = _workspace.CurrentDocument.Language.Value, Level = CompressionLevel.Normal};
            // Builds the first preview from the slider's initial value 2 (Normal). The sender is
            // the form, so the join-words sync below is skipped.
            UpdateCompression(this, EventArgs.Empty);
        }

        /// <summary>
        /// Maps slider positions 0–4 to levels. Position 2 falls to the default (Normal). Positions
        /// 3 and 4 both give High and differ only by the join-words box.
        /// </summary>
        private void UpdateCompression(object sender, EventArgs e) {
            CompressionLevel level;
            switch (compressionLevel.Value) {
                case 0:
                    levelName.Text = ml.ml_string(599, "Ninguna");
                    level = CompressionLevel.None;
                    break;
                case 1:
                    levelName.Text = ml.ml_string(439, "Baja");
                    level = CompressionLevel.Low;
                    break;
                case 3:
                    levelName.Text = ml.ml_string(752, "Alta");
                    level = CompressionLevel.High;
                    break;
                case 4:
                    levelName.Text = ml.ml_string(751, "Extrema");
                    level = CompressionLevel.High;
                    break;
                default:
                    levelName.Text = ml.ml_string(532, "Normal");
                    level = CompressionLevel.Normal;
                    break;
            }
            if (sender == compressionLevel && level == CompressionLevel.High &&
                _compressor.Level == CompressionLevel.High) {
                // Runs only when the slider moves between 3 and 4, the level shown being High
                // already. Setting Checked raises CheckedChanged, which re-enters here with the
                // checkbox as sender.
                cJoinWords.Checked = compressionLevel.Value == 4;
            }
            // Level and JoinWords are set on the UI thread, so they are the ones shown even
            // before the delayed run starts.
            _compressor.Level = level;
            _compressor.JoinWords = cJoinWords.Checked;

            _worker.Run(level, true);
        }

        /// <summary>
        /// Level comes from the run argument: the level shown when the run was asked for.
        /// </summary>
        private void CompressHtml(object sender, DoOperationEventArgs<CompressionLevel, string> e) {
            _compressor.Level = e.Argument;
            e.Result = _compressor.CompressHtml(_bodyHtml);
        }

        private void BeforeCompress(object sender, DoOperationEventArgs<CompressionLevel, string> e) {
            loadingPicture.Visible = true;
            loadingPicture.BringToFront();
            previewWebBrowser.BodyHTML = String.Empty;
        }

        private void CompressCompleted(object sender, OperationCompletedEventArgs<string> e) {
            // A cancelled run leaves the loading picture to the newer run; a failure is shown.
            if (e.Cancelled) return;

            loadingPicture.Visible = false;
            if (e.Error != null) {
                ShowErrorMessage(e.Error.Message);
                return;
            }
            previewWebBrowser.BodyHTML = e.Result;
            // Shows no figure when either text is empty. Example: a 300-letter preview of a
            // 1200-letter text shows 25%.
            if (string.IsNullOrEmpty(previewWebBrowser.Text) ||
                string.IsNullOrEmpty(_workspace.CurrentEditor.Text)) {
                compressedSize.Text = String.Empty;
            } else {
                compressedSize.Text = string.Format(ml.ml_string(750, "{0} letras ({1}% del original)"),
                    previewWebBrowser.Text.Length,
                    Math.Round((double) previewWebBrowser.Text.Length/_workspace.CurrentEditor.TextLength*100));
            }
        }

        /// <summary>
        /// Applies the level and join-words setting shown to the whole document, with a compressor
        /// of its own, as a preview may still be running on the dialog's one. Hiding the control
        /// box keeps the window open until the operation finishes.
        /// </summary>
        private void bAccept_Click(object sender, EventArgs e) {
            ControlBox = false;
            _worker.Cancel();
            var compressor = new TextCompressor {Language = _compressor.Language, Level = _compressor.Level, JoinWords = _compressor.JoinWords};
            DoBackgroundOperation(ml.ml_string(749, "Comprimiendo texto..."),
                delegate {DocumentTextCompression.CompressDocument(_workspace.CurrentDocument, compressor);},
                delegate(object sender1, OperationCompletedEventArgs<object> args) {
                    if (args.Error != null) {
                        ControlBox = true;
                        ShowErrorMessage(args.Error.Message);
                        return;
                    }
                    _workspace.CurrentEditor.UpdateText();
                    Close();
                });
        }

        private void bCancel_Click(object sender, EventArgs e) {Close();}

        private void TextCompression_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            // Stops any pending or running preview once the dialog closes.
            if (_worker != null) _worker.Cancel();
        }
    }
}
