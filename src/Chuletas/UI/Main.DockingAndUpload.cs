/*
 * Hosts the main window's dockable tool panels, the check-and-upload path for documents, update
 * checking, and menu handlers that forward choices to the workspace or the current document.
 * ShowDockControl builds a panel for a DockControls value and docks it on one page named after
 * that value. HideDockControl finds that page by the same name and removes it. ValidateDocument
 * may ask the user once whether to share, caching the answer on the document, then runs the
 * quality analyzer. UploadDocument reads that cached answer and the UploadDocuments setting, and
 * UploadDocumentCompleted reports the outcome in the status strip.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Workspace;
using Chuletas.Web;
using MultiLang;

namespace Chuletas.UI
{
	internal partial class Main : KryptonForm
    {
        private delegate ContextualDesigner LoadContextDesigner();

        #region DockControl methods

        /// <summary>
        /// Builds and docks a panel for one of the five listed types. The page's UniqueName is the
        /// enum name, so each type is shown at most once and HideDockControl can find it again.
        /// </summary>
        private void ShowDockControl(DockControls type, DockPosition position)
        {
            // Check if this control already exists
            foreach (KryptonPage page in kryptonDockingManager.Pages)
            {
                // If a page with this name already exists, the call does nothing, even when a
                // different position was requested.
                if (page.UniqueName == type.ToString())
                    return;
            }

            DockControl control = null;
            switch (type)
            {
                case DockControls.Preview:
                    control = new Preview(_documentWorkspace);
                    break;
                case DockControls.Keyword:
                    control = new Keyword(_documentWorkspace);
                    break;
                case DockControls.WebSearch:
                    // Unlike the other panels, the web search panel does not take the workspace.
                    // It reports back through events: a chosen result opens through LoadDocument,
                    // and progress goes to the status bar.
                    control = new WebSearch();
                    ((WebSearch)control).OpenDocument += delegate(object sender, EventArgs<Document> args)
                                                        {
                                                            LoadDocument(args.Data);
                                                        };
                    ((WebSearch)control).ProgressChanged += UpdateStatusBar;
                    break;
                case DockControls.Navigation:
                    control = new Navigation(_documentWorkspace);
                    break;
                case DockControls.SearchReplace:
                    control = new SearchReplace(_documentWorkspace);
                    break;
            }

            control.Dock = DockStyle.Fill;

            // Tag keeps a reference to the hosted control alongside the page.
            KryptonPage newPage = new KryptonPage
            {
                UniqueName = type.ToString(),
                Tag = control
            };
            // With the close flag cleared, users cannot close the page from the docking UI, so
            // HideDockControl is the way to remove it.
            newPage.ClearFlags(KryptonPageFlags.DockingAllowClose); // Don't let it closed
            newPage.Controls.Add(control);

            // Every docked position uses the same dockspace name "Control" and differs only in the
            // edge. Floating pages go to a separate floating window.
            switch (position)
            {
                case DockPosition.Floating:
                    kryptonDockingManager.AddFloatingWindow("Floating", new[] { newPage });
                    break;
                case DockPosition.Right:
                    kryptonDockingManager.AddDockspace("Control", DockingEdge.Right, new[] { newPage });
                    break;
                case DockPosition.Left:
                    kryptonDockingManager.AddDockspace("Control", DockingEdge.Left, new[] { newPage });
                    break;
                case DockPosition.Top:
                    kryptonDockingManager.AddDockspace("Control", DockingEdge.Top, new[] { newPage });
                    break;
                case DockPosition.Bottom:
                    kryptonDockingManager.AddDockspace("Control", DockingEdge.Bottom, new[] { newPage });
                    break;
            }
        }

        /// <summary>
        /// Removes and disposes the page for this type if one is shown. If none is found, nothing
        /// happens.
        /// </summary>
        private void HideDockControl(DockControls type)
        {
            foreach (KryptonPage page in kryptonDockingManager.Pages)
            {
                if (page.UniqueName == type.ToString())
                {
                    kryptonDockingManager.RemovePage(page, true);
                    page.Dispose();
                    // Stops at the first match, so enumeration does not continue over the
                    // collection that RemovePage has just changed.
                    break;
                }
            }
        }

        #endregion

        #region Document management

        /// <summary>
        /// Returns true if the document is completed and can be saved on the web
        /// </summary>
        private bool ValidateDocument(Document document, bool force = false)
        {
            // The editor may be null when the document has no open editor. In that case there is
            // nothing to lock during analysis.
            DocumentEditor editor = _documentWorkspace.GetEditorForDocument(document);
            if (editor != null)
                editor.DisableModifiers(); // Avoid changes while analyzing

            // With force set, both the upload setting and the question to the user are skipped,
            // and the document is always analyzed.
            if (!force)
            {
                // When uploading is turned off in settings, the document counts as valid without
                // any analysis.
                if(!Properties.Settings.Default.UploadDocuments)
                {
                    return true;
                }
                else
                {
                    // Only ask if the user wants to share documents in the editor view
                    if (CurrentLayout.Type == LayoutType.TextEditor)
                    {
                        // The answer is stored on the document, so the user is asked at most once
                        // per document. When an answer is already stored, the question is not
                        // repeated and the analysis below runs. In other layouts the question is
                        // never asked and the analysis also runs.
                        if (document.UserWantUpload == null)
                        {
                            document.UserWantUpload = KryptonMessageBox.Show(ml.ml_string(625, "¿Quieres subir tu documento a notas.example y compartirlo con el resto de la comunidad?"), ml.ml_string(624, "Comparte"),
                                                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
                                                         DialogResult.Yes;

                            if (document.UserWantUpload != null && !document.UserWantUpload.Value)
                                return true;
                        }
                    }
                }
            }

            mainStatusStrip.UpdateStatusText(ml.ml_string(501, "Analizando documento..."));
            // The UseDocumentAnalyzer setting is passed to the analyzer and also sets StrictMode
            // on the report dialog.
            DocumentQualityReport report = new QualityAnalyzer().AnalyzeDocument(document, Properties.Settings.Default.UseDocumentAnalyzer);
            mainStatusStrip.UpdateStatusText(ml.ml_string(580, "Listo"));

            // Only a failed report opens the DocumentInfo dialog. A successful report returns true
            // without showing anything.
            if (!report.Success)
            {
                using (DocumentInfo documentInfo = new DocumentInfo(document)
                {
                    Report = report,
                    StrictMode = Properties.Settings.Default.UseDocumentAnalyzer,
                    DialogMode = true
                })
                {
                    DialogResult result = documentInfo.ShowDialog(this);
                    // Both conditions must hold. For example, a failed report with CanIgnoreErrors
                    // true and the dialog closed with OK gives true. The same report closed with
                    // Cancel gives false. A report whose errors cannot be ignored gives false
                    // whatever the user picks.
                    return report.CanIgnoreErrors && result != DialogResult.Cancel;
                }
            }

            return true;
        }

        /// <summary>
        /// Each call creates a new queue and attaches its handlers. Progress percentages go to the
        /// status strip, and completion goes to UploadDocumentCompleted.
        /// </summary>
        private UploadQueue GetUploader()
        {
            UploadQueue uploader = new UploadQueue();
            uploader.UploadProgressChanged += (sender, e) => mainStatusStrip.UpdateStatusText(ml.ml_string(623, "Subiendo documento..."), e.ProgressPercentage);
            uploader.UploadCompleted += UploadDocumentCompleted;
            return uploader;
        }

        private void UploadDocument(Document doc, bool force = false)
        {
            // Uses the same gate as ValidateDocument. Uploads go ahead when forced, or when the
            // setting is on and the user has not said no. A document whose answer is still null is
            // uploaded.
            if (!force)
            {
                if (!Properties.Settings.Default.UploadDocuments)
                {
                    return;
                }
                else
                {
                    if (doc.UserWantUpload != null && !doc.UserWantUpload.Value)
                        return;
                }
            }

            UploadQueue uploader = GetUploader();
            uploader.UploadDocument(doc);
        }

        /// <summary>
        /// Turns the upload result into a status message. UploadDocumentException values are mapped
        /// by ErrorType. Any other exception shows its own message.
        /// </summary>
        private void UploadDocumentCompleted(object sender, UploadDocumentCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (e.Error is UploadDocumentException)
                {
                    UploadDocumentException exception = (UploadDocumentException)e.Error;
                    switch (exception.ErrorType)
                    {
                        case ErrorType.EmptyField:
                            mainStatusStrip.UpdateStatusText(String.Format(ml.ml_string(639, "Error al subir el documento: falta un campo por rellenar ({0})"), exception.Metadata));
                            break;
                        case ErrorType.TooShortText:
                            mainStatusStrip.UpdateStatusText(ml.ml_string(638, "El texto no se ha subido a la web porque es demasiado corto"));
                            break;
                        case ErrorType.DocumentUpdated:
                            // For an updated document, the exception's Metadata is passed as the
                            // status strip's second argument.
                            mainStatusStrip.UpdateStatusText(ml.ml_string(637, "El documento ha sido actualizado"), exception.Metadata);
                            break;
                        case ErrorType.DuplicatedDocument:
                            // Without metadata, there is no name of the matching document to show,
                            // so a generic duplicate message is used. Otherwise that name is
                            // shown, with the exception's Url as the second argument.
                            if (String.IsNullOrEmpty(exception.Metadata))
                                mainStatusStrip.UpdateStatusText(ml.ml_string(636, "Documento duplicado en la web"));
                            else
                                mainStatusStrip.UpdateStatusText(String.Format(ml.ml_string(635, "Documento duplicado con: {0}"), exception.Metadata), exception.Url);
                            break;
                        default:
                            mainStatusStrip.UpdateStatusText(ml.ml_string(634, "Error al subir el documento"));
                            break;
                    }
                }
                else
                {
                    mainStatusStrip.UpdateStatusText(String.Format(ml.ml_string(633, "Error al subir el documento: {0}"), e.Error.Message));
                }
            }
            else
            {
                // On success the document URL appears in the text and is also passed as the second
                // argument.
                mainStatusStrip.UpdateStatusText(String.Format(ml.ml_string(632, "Documento subido correctamente: {0}"), e.DocumentUrl), e.DocumentUrl);
            }
        }
        #endregion

        /// <summary>
        /// Starts an asynchronous version check and reacts in the completion handler. The verbose
        /// flag is passed through only to HandleUpdateCheck.
        /// </summary>
        private void CheckUpdate(bool verbose)
        {
            mainStatusStrip.UpdateStatusText(ml.ml_string(631, "Buscando actualizaciones..."));

            Chuletas.Update.UpdateManager updateManager = new Chuletas.Update.UpdateManager();
            updateManager.UpdateCheckCompleted += (sender, e) =>
                                                  {
                                                      switch (e.ResultType)
                                                      {
                                                          case Chuletas.Update.UpdateCheckResult.NewVersionAvailable:
                                                              mainStatusStrip.UpdateStatusText(ml.ml_string(630, "Nueva versión disponible"));
                                                              // Besides the status message, a highlighted extra
                                                              // text with a link stays in the status strip.
                                                              mainStatusStrip.ExtraText = ml.ml_string(630, "Nueva versión disponible");
                                                              mainStatusStrip.ExtraTextLink = "http://www.cydaro.example";
                                                              mainStatusStrip.HighlightExtraTextLink = true;
                                                              break;
                                                          case Chuletas.Update.UpdateCheckResult.CurrentVersionIsUpdated:
                                                              mainStatusStrip.UpdateStatusText(String.Format(ml.ml_string(856, "{0} está actualizado"), "Cydaro"));
                                                              // Only an up-to-date result records the check time.
                                                              // When a new version is found or an error occurs,
                                                              // LastUpdateCheck keeps its previous value. The
                                                              // setting is not saved here.
                                                              Properties.Settings.Default.LastUpdateCheck = DateTime.Now;
                                                              break;
                                                          case Chuletas.Update.UpdateCheckResult.Error:
                                                              mainStatusStrip.UpdateStatusText(ml.ml_string(628, "Se ha producido un error al buscar actualizaciones"));
                                                              break;
                                                      }
                                                      // Runs for every result, after the status strip has
                                                      // been updated.
                                                      updateManager.HandleUpdateCheck(this, e, verbose);
                                                  };

            updateManager.CheckUpdateAsync("http://www.cydaro.example/version_cydaro.xml");
        }

        /// <summary>
        /// Every palette mode except Custom can be offered for selection.
        /// </summary>
        private static bool IsSelectablePaletteMode(PaletteModeManager mode)
        {
            return mode != PaletteModeManager.Custom;
        }

        private void SelectLayout(KryptonContextMenuItem item, Layout newLayout)
        {
            // CurrentLayout is read by ValidateDocument, which only asks the upload question in
            // the TextEditor layout.
            CurrentLayout = newLayout;
        }

        private void ApplyGridLayout(object sender, EventArgs args)
        {
            // The grid, single-cell, horizontal and vertical layouts all go through
            // ApplyWorkspaceLayout. Rebalance below calls the workspace directly.
            ApplyWorkspaceLayout(() => _documentWorkspace.Workspace.ApplyGridPages());
        }

        private void ApplySingleCellLayout(object sender, EventArgs args)
        {
            ApplyWorkspaceLayout(() => _documentWorkspace.Workspace.ApplySingleCell());
        }

        private void ApplyHorizontalLayout(object sender, EventArgs args)
        {
            ApplyWorkspaceLayout(() => _documentWorkspace.Workspace.ApplyGridPages(false, Orientation.Horizontal, 1));
        }

        private void ApplyVerticalLayout(object sender, EventArgs args)
        {
            ApplyWorkspaceLayout(() => _documentWorkspace.Workspace.ApplyGridPages(false, Orientation.Vertical, 1));
        }

        private void ApplyRebalanceLayout(object sender, EventArgs args)
        {
            _documentWorkspace.Workspace.ApplyRebalance();
        }

        private void SelectZoom(ToolStripMenuItem item, float value)
        {
            _document.Zoom = value;
        }

        private void SelectSpacing(ToolStripMenuItem item, float? value)
        {
            _document.Spacing = value;
        }

        private void SelectStyle(ToolStripMenuItem sender, Style value)
        {
            _document.Style = value;
        }

        private void SelectDocumentSize(KryptonContextMenuItem sender, DocumentSize value)
        {
            // The unit is set to centimetres before the size from the chosen preset is applied.
            _document.SizeUnit = SizeUnit.GetByCssName("cm");
            _document.Size = value.Size;
        }

        private void SelectTemplate(KryptonContextMenuItem sender, Template value)
        {
            _document.Template = value;
        }
    }
}
