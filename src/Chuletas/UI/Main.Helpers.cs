/*
 * Sets up and drives the main editor window: startup settings and translated captions, lazy
 * filling of ribbon tabs, opening and saving documents, background jobs and switching the window
 * layout. InitializeEditor runs first and assigns CurrentLayout, whose setter persists the layout
 * and reshapes the ribbon and dock panels. LoadTabComponents fills each ribbon tab only once, the
 * first time it is passed in, and marks it through its Tag. Documents enter the workspace through
 * LoadFile, LoadEmptyDocument and LoadDocument, and leave through CheckDocumentSaved, SaveDocument
 * and SaveAs. Most methods share _document, _editor, _documentWorkspace and the status strip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Chuletas.Properties;
using Chuletas.Web;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;
using MultiLang;
using System.Html;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Workspace;
using ContextMenuStrip = System.Windows.Forms.ContextMenuStrip;
using Orientation = System.Windows.Forms.Orientation;
using System.Linq;

namespace Chuletas.UI
{
   internal partial class Main : KryptonForm
   {
      private void InitializeEditor()
      {
         Text = "Cribr";

         // Each call takes a numeric key and a fallback text and sets one of the Krypton toolkit's
         // global button captions, so its message boxes show translated buttons.
         GlobalStrings.Strings.Abort = ml.ml_string(482, "Abortar");
         GlobalStrings.Strings.Cancel = ml.ml_string(57, "Cancelar");
         GlobalStrings.Strings.Close = ml.ml_string(385, "Cerrar");
         GlobalStrings.Strings.Ignore = ml.ml_string(481, "Ignorar");
         GlobalStrings.Strings.No = ml.ml_string(480, "No");
         GlobalStrings.Strings.OK = ml.ml_string(58, "Aceptar");
         GlobalStrings.Strings.Retry = ml.ml_string(479, "Reintentar");
         GlobalStrings.Strings.Yes = ml.ml_string(478, "Sí");

         // Start on the general tab, with no contextual tab group selected.
         kryptonRibbon.SelectedTab = tabGeneral;
         kryptonRibbon.SelectedContext = string.Empty;

         kryptonManager.GlobalPaletteMode = Properties.Settings.Default.UserTheme;

         // The sizes are added as boxed ints, not strings.
         fontSize.Items.AddRange(new object[] { 8, 10, 12, 18, 24, 36, 48 });

         // This runs before CurrentLayout is assigned below, because that setter shows and hides
         // dock controls.
         kryptonDockingManager.ManageControl(kryptonClientPanel);
         kryptonDockingManager.ManageFloating(this);

         // GetByType gives null for a stored layout type it doesn't know, so the first available
         // layout is used instead.
         CurrentLayout = Chuletas.UI.Layout.GetByType(Properties.Settings.Default.LastLayout) ?? NameCollection<Layout>.Available[0];

         mainStatusStrip.StatusText = ml.ml_string(580, "Listo");
         mainStatusStrip.ExtraText = null;
      }

      private void FormShown(object sender, EventArgs e)
      {
         // Never checked (MinValue), or more than five whole days ago, triggers the check. Five
         // days and 23 hours gives Days = 5, which is not > 5, so no check is made.
         DateTime lastCheck = Properties.Settings.Default.LastUpdateCheck;

         if (lastCheck == DateTime.MinValue || (DateTime.Now - lastCheck).Days > 5)
            CheckUpdate(false);

         QualityTest.UpdateTestAsync();

         if (UploadQueue.PendingDocuments)
            GetUploader().SendPending();

         // Persists settings changed during startup, such as LastLayout written by the
         // CurrentLayout setter.
         Properties.Settings.Default.Save();
      }

      private void AppButtonMenuOpening(object sender, CancelEventArgs e)
      {
         // The handler detaches itself, so the recent-documents menu is built only on the first
         // opening; LoadFile rebuilds it directly after each successful load.
         kryptonRibbon.AppButtonMenuOpening -= AppButtonMenuOpening;

         RecentDocuments.Load(kryptonRibbon.RibbonAppButton, LoadRecentFile);
      }

      /// <summary>
      /// A non-null Tag marks a tab as already filled. Tag is set at the end even for tabs with
      /// nothing to fill. If filling throws, Tag stays null and the next call retries.
      /// </summary>
      private void LoadTabComponents(KryptonRibbonTab tab)
      {
         if (tab == null || tab.Tag != null)
            return;

         if (tab == tabInsert)
         {
            symbolGallery.Load();
         }
         else if (tab == tabInformation)
         {
            docSubject.Items.AddRange(NameValueCollection<int, WebSubject>.Available);
            docCourse.Items.AddRange(NameValueCollection<int, WebCourse>.Available);
            docLanguage.Items.AddRange(NameValueCollection<string, WebLanguage>.Available);

            // The combo boxes are filled first so the document's current subject, course and
            // language can be selected in them.
            UIHelpers.SelectComboBoxItem(docSubject, _document.Subject);
            UIHelpers.SelectComboBoxItem(docCourse, _document.Course);
            UIHelpers.SelectComboBoxItem(docLanguage, _document.Language);
         }
         else if (tab == tabOptions)
         {
            // Every palette mode except Custom is offered as a theme.
            var paletteList = new List<PaletteModeManager>((IEnumerable<PaletteModeManager>)Enum.GetValues(typeof (PaletteModeManager))).Where(argument => argument != PaletteModeManager.Custom);

            // Each menu is built from the items, a click handler, the current value and a heading
            // text.
            bLanguage.KryptonContextMenu = UIHelpers.CreateKryptonMenu(NameValueCollection<string, LanguageManager>.Available,
                                                                       ChangeLanguage, LanguageManager.Current, ml.ml_string(610, "Idiomas disponibles"));

            bWindowColors.KryptonContextMenu = UIHelpers.CreateKryptonMenu(paletteList.ToArray(), ChangePalette, kryptonManager.GlobalPaletteMode,
                                                                           ml.ml_string(609, "Temas disponibles"));

            bLayout.KryptonContextMenu = UIHelpers.CreateKryptonMenu(NameCollection<Layout>.Available, (item, newLayout) => CurrentLayout = newLayout, CurrentLayout, ml.ml_string(608, "Organización de controles y ventanas"));

            bDesktopLayout.KryptonContextMenu = new KryptonContextMenu();

            // The four arrangements go through ApplyWorkspaceLayout, so they do nothing with fewer
            // than two pages; "Redistribuir espacio" calls ApplyRebalance directly, without that
            // check.
            bDesktopLayout.KryptonContextMenu.Items.Add(new KryptonContextMenuItems(new KryptonContextMenuItemBase[] {
               new KryptonContextMenuHeading(ml.ml_string(607, "Organización de los documentos abiertos")),

               new KryptonContextMenuItem(ml.ml_string(606, "Cuadrícula"), delegate { ApplyWorkspaceLayout(() => _documentWorkspace.Workspace.ApplyGridPages()); }),
               new KryptonContextMenuItem(ml.ml_string(605, "Por pestañas"), delegate { ApplyWorkspaceLayout(() => _documentWorkspace.Workspace.ApplySingleCell()); }),
               new KryptonContextMenuItem(ml.ml_string(604, "Por columnas"), delegate { ApplyWorkspaceLayout(() => _documentWorkspace.Workspace.ApplyGridPages(false, Orientation.Horizontal, 1)); }),
               new KryptonContextMenuItem(ml.ml_string(603, "Por filas"), delegate { ApplyWorkspaceLayout(() => _documentWorkspace.Workspace.ApplyGridPages(false, Orientation.Vertical, 1)); }),

               new KryptonContextMenuSeparator(),
         
               new KryptonContextMenuItem(ml.ml_string(602, "Redistribuir espacio"), delegate { _documentWorkspace.Workspace.ApplyRebalance(); })
            }));

            // Hovering an entry previews the value in the editor and clicking commits it to the
            // document; spacing and style also pass a caption for an empty entry.
            bZoom.ContextMenuStrip = CreateLivePreviewMenu(Constants.ZoomValues, ZoomLivePreview, (item, value) => _document.Zoom = value, _document.Zoom);
            bSpacing.ContextMenuStrip = CreateLivePreviewMenu(Constants.SpacingValues, SpacingLivePreview, (item, value) => _document.Spacing = value, _document.Spacing, ml.ml_string(601, "Desactivado"));
            bDocStyle.ContextMenuStrip = CreateLivePreviewMenu(NameCollection<Style>.Available, StyleLivePreview, (sender, value) => _document.Style = value, _document.Style, ml.ml_string(600, "Ninguno"));

            docSizeUnit.Items.AddRange(NameCollection<SizeUnit>.Available);
            docSizeUnit.SelectedItem = _document.SizeUnit;

            bSize.KryptonContextMenu = UIHelpers.CreateKryptonMenu(NameCollection<DocumentSize>.Available, (sender, value) =>
                                                                                                              {
                                                                                                                 // A preset size first switches the unit to the one
                                                                                                                 // found by the CSS name "cm", then copies the
                                                                                                                 // preset's size.
                                                                                                                 _document.SizeUnit = SizeUnit.GetByCssName("cm");
                                                                                                                 _document.Size = value.Size;
                                                                                                              });

            KryptonContextMenuItems items = UIHelpers.CreateKryptonMenuItems(NameCollection<Template>.Available,
                                                                             (sender, value) => _document.Template = value,
                                                                             _document.Template, ml.ml_string(599, "Ninguna"));

            // The template options heading and its two actions are appended to the same group as
            // the template list, below the "Ninguna" entry.
            items.Items.Add(new KryptonContextMenuHeading(ml.ml_string(598, "Opciones de plantilla")));
            items.Items.Add(new KryptonContextMenuItem(ml.ml_string(597, "Cargar desde archivo"), OpenTemplate));
            items.Items.Add(new KryptonContextMenuItem(ml.ml_string(596, "Crear nueva plantilla"), ShowTemplateEditor));

            bDocTemplate.KryptonContextMenu = new KryptonContextMenu();
            bDocTemplate.KryptonContextMenu.Items.Add(items);
         }

         tab.Tag = true;
      }

      /// <summary>
      /// The arrangement runs only when more than one page is open; with a single page, PageCount
      /// is 1 and nothing happens.
      /// </summary>
      private void ApplyWorkspaceLayout(Func doLayout)
      {
         if (_documentWorkspace.Workspace.PageCount > 1)
            doLayout();
      }

      private void LoadDocument(Document document)
      {
         // The flag stays raised while the document is added and is cleared in finally, even when
         // adding fails.
         _disableUpdates = true;

         try
         {
            // A document without a course or language takes the defaults stored in the user
            // settings.
            if (document.Course == null)
               document.Course = NameValueCollection<int, WebCourse>.GetByValue(Properties.Settings.Default.DefaultCourse);

            if (document.Language == null)
               document.Language = NameValueCollection<string, WebLanguage>.GetByValue(Properties.Settings.Default.DefaultLanguage);

            _documentWorkspace.AddDocument(document);

            mainStatusStrip.UpdateStatusText(ml.ml_string(595, "Documento cargado correctamente"));
         }
         catch
         {
            // If the failure leaves no document open, the user is told and the process exits with
            // code -1; otherwise the exception goes to the caller.
            if (_documentWorkspace.OpenDocuments == 0)
            {
               string message = ml.ml_string(594, "El programa ha detectado un error fatal y debe cerrarse.\r\nPrueba a abrir de nuevo la aplicación y si el problema persiste, ponte en contacto con el autor.\r\nDisculpa las molestias.");

               ShowError(ml.ml_string(593, "Error fatal"), message);
               System.Environment.Exit(-1);
            }

            throw;
         }
         finally
         {
            _disableUpdates = false;
         }
      }

      private bool CheckDocumentHasText()
      {
         // Shows a warning and returns false when the editor body has no text, so callers can stop
         // the operation.
         if (!_editor.BodyHTML.HasText())
         {
            KryptonMessageBox.Show(this, ml.ml_string(592, "No se puede realizar la operación porque el documento no contiene texto."),
                                   ml.ml_string(591, "No se puede continuar"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
         }

         return true;
      }

      private bool CheckLanguageSpecified()
      {
         if (_document.Language == null)
         {
            KryptonMessageBox.Show(this, ml.ml_string(590, "Por favor, especifica el idioma del documento antes de continuar."),
                                   ml.ml_string(567, "Aviso"), MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Sends the user to the information tab and opens the language list, so the missing
            // value can be picked at once.
            kryptonRibbon.SelectedTab = tabInformation;
            docLanguage.DroppedDown = true;

            return false;
         }

         return true;
      }

      /// <summary>
      /// Returns true when the caller may go on, for example to close the document. Cancel returns
      /// false; No returns true and keeps the changes unsaved; Yes saves and returns true only if
      /// the document really ended up saved. An untitled document is named "Sin título" in the
      /// question.
      /// </summary>
      private bool CheckDocumentSaved(Document document)
      {
         if (!document.IsSaved)
         {
            DialogResult result = KryptonMessageBox.Show(this,
                                                         string.Format(ml.ml_string(589, "¿Quieres guardar los cambios del documento '{0}'?"),
                                                         string.IsNullOrEmpty(document.Title) ? ml.ml_string(534, "Sin título") : document.Title),
                                                         ml.ml_string(567, "Aviso"),
                                                         MessageBoxButtons.YesNoCancel,
                                                         MessageBoxIcon.Warning);

            switch (result)
            {
               case DialogResult.Cancel:
                  return false;

               case DialogResult.Yes:
                  if (!ValidateDocument(document, false))
                     return false;

                  // Validation already passed just above, so SaveDocument is told not to repeat
                  // it. IsSaved stays false if the save dialog is cancelled or writing fails.
                  SaveDocument(document, true);

                  return document.IsSaved;

               case DialogResult.No:
                  return true;
            }
         }

         return true;
      }

      private void ShowError(string caption, string message)
      {
         // The status bar shows one line, so line breaks become spaces. "Error al guardar el
         // archivo:\r\nX" shows there as "Error al guardar el archivo: X".
         mainStatusStrip.UpdateStatusText(message.Replace("\r\n", " "));
         KryptonMessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      private void ShowError(string message)
      {
         ShowError(ml.ml_string(483, "Error"), message);
      }

      /// <summary>
      /// Runs doWork on a BackgroundWorker. When it completes, the status bar shows the error text,
      /// or "Listo" if the work was not cancelled; a cancelled job leaves statusText in place.
      /// workCompleted is always called afterwards, even after an error.
      /// </summary>
      private void DoOperation(string statusText, DoWorkEventHandler doWork, RunWorkerCompletedEventHandler workCompleted)
      {
         mainStatusStrip.UpdateStatusText(statusText);

         var worker = new BackgroundWorker();
         worker.DoWork += doWork;

         worker.RunWorkerCompleted += (sender, e) =>
                                      {
                                         if (e.Error != null)
                                         {
                                            // Si se ha producido un error, mostrarlo
                                            mainStatusStrip.UpdateStatusText(ml.ml_string(611, "Se ha producido un error: ") + e.Error.Message);
                                         }
                                         else if (!worker.CancellationPending && !e.Cancelled)
                                         {
                                            // Si la operación se ha completado sin abortarse, restablecer el texto en la barra de estado
                                            mainStatusStrip.UpdateStatusText(ml.ml_string(580, "Listo"));
                                         }

                                         // Invocar el manejador especificado
                                         workCompleted(sender, e);
                                      };

         // Ejecutar la operación
         worker.RunWorkerAsync();
      }

      private bool IsModifiersEnabled()
      {
         // The modifiers are on when the HTML code editor or the spell checker is active.
         return _editor.HtmlCodeEditor || _editor.SpellChecker;
      }

      private void DisableModifiers()
      {
         _editor.DisableModifiers();

         // The ribbon buttons are unchecked so they match the editor after it turns both modes
         // off.
         bEditHtml.Checked = false;
         bSpellChecker.Checked = false;
      }

      /// <summary>
      /// The first delegate is called for each menu item and attaches a MouseEnter handler that
      /// previews that item's value. A click ends the live preview before calling clickHandler, so
      /// the committed value is applied after the preview ends. undoAtEndOperation is passed to
      /// EndLivePreview. Closing the menu also calls EndPreview.
      /// </summary>
      private ContextMenuStrip CreateLivePreviewMenu<T>(IEnumerable<T> items, MenuItemHandler<T> doLivePreview, MenuItemHandler<T> clickHandler, T selected = default(T), string nullElementText = null, bool undoAtEndOperation = false)
      {
         var menu = UIHelpers.CreateMenu(items, (sender, value) => sender.MouseEnter += delegate { doLivePreview(sender, value); },
                                         (sender, value) =>
                                         {
                                            _editor.EndLivePreview(undoAtEndOperation);
                                            clickHandler(sender, value);
                                         }, selected, nullElementText);

         menu.Closed += EndPreview;

         return menu;
      }

      /// <summary>
      /// Hides the base Activate, so only calls made through a Main reference restore a minimized
      /// window before focusing it.
      /// </summary>
      public new void Activate()
      {
         if (WindowState == FormWindowState.Minimized)
            WindowState = FormWindowState.Normal;

         base.Activate();
         Focus();
      }

      private void LoadEmptyDocument()
      {
         // The number shown is the counter plus one, and the counter goes up only after loading
         // succeeds. The first document is "Sin título 1" and leaves the counter at 1.
         LoadDocument(new Document { Title = string.Format(ml.ml_string(615, "Sin título {0}"), _documentsCreated + 1) });
         _documentsCreated++;
      }

      public void LoadFile(string path)
      {
         try
         {
            mainStatusStrip.UpdateStatusText(string.Format(ml.ml_string(612, "Cargando {0}..."), System.IO.Path.GetFileName(path)));

            LoadDocument(Document.Load(path));
         }
         catch (Exception ex)
         {
            // Errors from Document.Load arrive here. If no document is open, an untitled one is
            // opened first so the workspace is not left empty. The error is then shown and the
            // path is not added to the recent list.
            if (_documentWorkspace.OpenDocuments == 0)
               LoadEmptyDocument();

            ShowError(string.Format(ml.ml_string(614, "Error al cargar el archivo:\r\n{0}"), ex.Message));
            return;
         }

         // Only a successful load reaches this point, so the recent list and the application menu
         // are rebuilt with the new path.
         RecentDocuments.Add(path);
         RecentDocuments.Load(kryptonRibbon.RibbonAppButton, LoadRecentFile);
      }

      private void SaveDocument(Document document, bool isValidated = false)
      {
         try
         {
            // A document that was never saved has no path and goes through the Save As dialog;
            // otherwise it is validated unless the caller already did so, and written in Cht
            // format to its path.
            if (string.IsNullOrEmpty(document.Path))
               SaveAs(document, DocumentFormat.Cht, isValidated);
            else if(isValidated || ValidateDocument(document, false))
               document.Save(document.Path, DocumentFormat.Cht);
         }
         catch (Exception ex)
         {
            ShowError(string.Format(ml.ml_string(613, "Error al guardar el archivo:\r\n{0}"), ex.Message));
         }
      }

      private void SaveAs(Document document, DocumentFormat format, bool isValidated = false)
      {
         if (!isValidated && !ValidateDocument(document, false))
            return;

         saveDocumentFileDialog.Filter = new Dictionary<string, string>
                                         {
                                            { ml.ml_string(618, "Chuleta"), "*.cht" },
                                            { ml.ml_string(617, "Documento de Word"), "*.doc" },
                                            { ml.ml_string(619, "Archivo PDF"), "*.pdf" },
                                            { ml.ml_string(620, "Documento HTML"), "*.html;*.htm" },
                                            { ml.ml_string(621, "Documento HTML con estilos"), "*.html;*.htm" }
                                         }.GetSaveFilter();

         // The switch below maps each format to its 1-based position in the filter list: Cht 1,
         // Word 2, Pdf 3, Html 4, StyledHtml 5. The plain cast stays only for a value the switch
         // does not list.
         saveDocumentFileDialog.FilterIndex = (int)format;

         switch(format)
         {
            case DocumentFormat.Cht:
               saveDocumentFileDialog.FilterIndex = 1;
               break;

            case DocumentFormat.Word:
               saveDocumentFileDialog.FilterIndex = 2;
               break;

            case DocumentFormat.Pdf:
               saveDocumentFileDialog.FilterIndex = 3;
               break;

            case DocumentFormat.Html:
               saveDocumentFileDialog.FilterIndex = 4;
               break;

            case DocumentFormat.StyledHtml:
               saveDocumentFileDialog.FilterIndex = 5;
               break;
         }

         string fileName = document.Title;

         // The suggested file name is the title with invalid file name characters removed. "Tema
         // 1: Intro?" becomes "Tema 1 Intro".
         if (!string.IsNullOrEmpty(fileName))
         {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
               fileName = fileName.Replace(c.ToString(), string.Empty);
         }

         saveDocumentFileDialog.FileName = fileName;

         // Cancelling the dialog returns without saving and without any message.
         if (saveDocumentFileDialog.ShowDialog(this) != DialogResult.OK)
            return;

         // The filter the user picked replaces the format passed in, using the same positions as
         // above.
         switch (saveDocumentFileDialog.FilterIndex)
         {
            case 1:
               format = DocumentFormat.Cht;
               break;

            case 2:
               format = DocumentFormat.Word;
               break;

            case 3:
               format = DocumentFormat.Pdf;
               break;

            case 4:
               format = DocumentFormat.Html;
               break;

            case 5:
               format = DocumentFormat.StyledHtml;
               break;
         }

         try
         {
            if (format == DocumentFormat.Cht)
            {
               document.Save(saveDocumentFileDialog.FileName, format);
            }
            else
            {
               // Formats other than Cht ask for confirmation first. Answering No leaves the
               // document unsaved and shows nothing.
               string message = string.Format(ml.ml_string(622, "Al guardar el documento en formato HTML, PDF o Word es posible que no se pueda volver a abrir correctamente con {0}.\r\n\r\n¿Quieres continuar?"), "Cribr");
               DialogResult result = KryptonMessageBox.Show(this, message, ml.ml_string(567, "Aviso"),
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

               if (result == DialogResult.Yes)
                  document.Save(saveDocumentFileDialog.FileName, format);
            }
         }
         catch (UnauthorizedAccessException)
         {
            // Only these three exception types are handled here; any other goes up to the caller,
            // and SaveDocument's own catch shows it when the call came from there.
            ShowError(ml.ml_string(627, "Sin autorización"), string.Format(ml.ml_string(626, "No se tienen permisos para guardar el archivo en '{0}'"), saveDocumentFileDialog.FileName));
         }
         catch (System.Runtime.InteropServices.COMException ex)
         {
            ShowError(string.Format(ml.ml_string(613, "Error al guardar el archivo:\r\n{0}"), ex.Message));
         }
         catch (System.IO.IOException ex)
         {
            ShowError(string.Format(ml.ml_string(613, "Error al guardar el archivo:\r\n{0}"), ex.Message));
         }
      }

      /// <summary>
      /// Sets the current layout. A null value is ignored. The layout type is saved to the
      /// settings, the matching menu item is selected, and the ribbon is minimized when the layout
      /// hides it.
      /// </summary>
      private Layout CurrentLayout
      {
         get { return _currentLayout; }
         set
         {
            if (value == null)
               return;

            _currentLayout = value;

            Properties.Settings.Default.LastLayout = (int)_currentLayout.Type;

            // The layout menu is built only when the options tab is first filled, and that code
            // passes CurrentLayout as the selected item.
            UIHelpers.SelectMenuItem(bLayout.KryptonContextMenu, _currentLayout);

            kryptonRibbon.MinimizedMode = !_currentLayout.ShowRibbon;

            // All three dock panels are hidden first, and then only the keyword and preview panels
            // are shown again at the positions the layout gives. Web search stays hidden and its
            // button is unchecked below.
            HideDockControl(DockControls.Preview);
            HideDockControl(DockControls.Keyword);
            HideDockControl(DockControls.WebSearch);

            if (_currentLayout.KeywordControl != DockPosition.Hidden)
               ShowDockControl(DockControls.Keyword, _currentLayout.KeywordControl);

            if (_currentLayout.PreviewControl != DockPosition.Hidden)
               ShowDockControl(DockControls.Preview, _currentLayout.PreviewControl);

            // The same flag shows or hides every cheat-sheet tool. The tricks help button also
            // requires that international mode is off.
            groupPrinting.Visible = _currentLayout.ShowCheatSheetTools;
            groupSize.Visible = _currentLayout.ShowCheatSheetTools;
            bDocTemplate.Visible = _currentLayout.ShowCheatSheetTools;
            bDocBackground.Visible = _currentLayout.ShowCheatSheetTools;
            bWebSearch.Visible = _currentLayout.ShowCheatSheetTools;
            bCompressText.Visible = _currentLayout.ShowCheatSheetTools;
            bQATHide.Visible = _currentLayout.ShowCheatSheetTools;
            bSaveHtmlZoom.Visible = _currentLayout.ShowCheatSheetTools;
            bHelpTricks.Visible = _currentLayout.ShowCheatSheetTools && !LanguageManager.InternationalMode;
            _documentWorkspace.ShowSideNavigator = _currentLayout.ShowCheatSheetTools;
            bShowPreview.Checked = _currentLayout.ShowCheatSheetTools;

            bWebSearch.Checked = false;

            Refresh();
         }
      }
   }
}
