/*
 * Handles the main form's user events and keeps the active document and the form's controls in
 * step in both directions. Ribbon and option controls write straight into _document, while
 * DocumentPropertyChanged pushes document changes back into those controls with _disableUpdates
 * raised. documentWorkspace_DocumentChanged moves the editor and document subscriptions to the
 * newly active pair, so the other handlers rely on _editor and _document being set by it first.
 * Live-preview handlers hand the current value and a restore callback to StartLivePreview before
 * applying a trial value. Saving and printing a document each also trigger an upload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Ribbon;
using System.Html;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using ComponentFactory.Krypton.Navigator;
using Chuletas.Web;
using MultiLang;
using System.Collections.Specialized;
using System.Net.Cache;
using HtmlAgilityPack;
using System.Runtime.Serialization.Formatters;
using ComponentFactory.Krypton.Docking;


namespace Chuletas.UI
{
	internal partial class Main : KryptonForm
	{
        #region Events handlers

		/// <summary>
		/// Language detection is asynchronous. The result is handled in the DetectionCompleted
		/// callback, which is attached before the request starts. An editor without text stops here
		/// with no request made.
		/// </summary>
		private void bDetectLanguage_Click(object sender, EventArgs e)
		{
            if (!CheckDocumentHasText())
            {
                return;
            }

			Google.Translator.GoogleTranslator detector = new Google.Translator.GoogleTranslator();
            detector.DetectionCompleted += (detection) =>
                {
                    // A detection that names no language is reported as failed.
                    if (detection.Error || detection.DetectedLanguage == null)
                    {
                        ShowError(string.Format(ml.ml_string(566, "Se ha producido un error al detectar el idioma del documento: {0}"), detection.ErrorString));
                    }
                    else
                    {
                        // This is null when the detected language's ISO code has no matching
                        // WebLanguage.
                        WebLanguage language = (detection.DetectedLanguage != null) ? NameValueCollection<string, WebLanguage>.GetByValue(detection.DetectedLanguage.ISO) : null;
                        // A matching WebLanguage becomes the document language. With no match, the
                        // document language is left unchanged and the user sees both the English
                        // and local names of what was detected.
                        if (language != null)
                        {
                            _document.Language = language;
                            // Confidence is a fraction turned into a whole percentage; for
                            // example, 0.874 becomes Math.Round(87.4, 0) = 87.
                            KryptonMessageBox.Show(string.Format(ml.ml_string(565, "Idioma detectado: {0}. Precisión: {1}%"), detection.DetectedLanguage.LocalName, (int)Math.Round(detection.Confidence * 100, 0)));
                        }
                        else
                        {
                            KryptonMessageBox.Show(string.Format(ml.ml_string(564, "El idioma detectado ({0}/{1}) no es compatible con {2}."), detection.DetectedLanguage.EnglishName, detection.DetectedLanguage.LocalName, "Cydaro"));
                        }
                    }
                };
			
            string text = _editor.Text;
            // Only a prefix is sent for long texts. A 4000-character document sends characters 0
            // to 1499, and a text of 1500 characters or fewer is sent whole.
            detector.DetectLanguageAsync((text.Length > 1500) ? text.Substring(0, 1500) : text);
		}

		/// <summary>
		/// Requires text and a language, then runs the keyword calculation through DoOperation. The
		/// first delegate computes the result and the second applies it to the tags box.
		/// </summary>
		private void bGenerateKeywords_Click(object sender, EventArgs e)
		{
            if (!CheckDocumentHasText())
            {
                return;
            }
            if (!CheckLanguageSpecified())
            {
                return;
            }

            // The body HTML is read before DoOperation starts and captured by the work delegate,
            // which then uses this snapshot instead of reading the editor itself.
            string bodyHtml = _editor.BodyHTML;
            DoOperation(ml.ml_string(563, "Calculando palabras clave del documento..."),
                (s, e1) =>
                {
                    // A null document language is passed to the calculator as an empty string.
                    HtmlKeywords keywordsCalculator = new HtmlKeywords() { Language = (_document.Language != null) ? _document.Language.Value : string.Empty };
                    e1.Result = keywordsCalculator.GetKeywords(bodyHtml);
                },
                (s, e1) =>
                {
                    // A null result leaves the tags box as it was. Otherwise the keywords are
                    // joined with a comma and space; for example, {"a", "b"} becomes "a, b".
                    if (e1.Result != null)
                    {
                        string[] keywords = (string[])e1.Result;
                        this.docTags.Text = string.Join(", ", keywords);
                    }
                });
		}

        /// <summary>
        /// These handlers copy one control's value into _document. When nothing is selected, or the
        /// item is not of the expected type, the as cast stores null.
        /// </summary>
        private void docSubject_SelectedIndexChanged(object sender, EventArgs e)
        {
            _document.Subject = docSubject.SelectedItem as WebSubject;
        }

        private void docCourse_SelectedIndexChanged(object sender, EventArgs e)
        {
            _document.Course = docCourse.SelectedItem as WebCourse;
        }

        private void docLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            _document.Language = docLanguage.SelectedItem as WebLanguage;
        }

        /// <summary>
        /// Title and tags are copied into the document on every text change, not only when the box
        /// loses focus.
        /// </summary>
        private void docTitle_TextChanged(object sender, EventArgs e)
        {
            _document.Title = docTitle.Text;
        }

        private void docTags_TextChanged(object sender, EventArgs e)
        {
            _document.Tags = docTags.Text;
        }

        /// <summary>
        /// Each check box and the colour button map one-to-one onto a document property.
        /// </summary>
        private void cContourBox_CheckedChanged(object sender, EventArgs e)
        {
            _document.ContourBox = cContourBox.Checked;
        }

        private void cFixedSize_CheckedChanged(object sender, EventArgs e)
        {
            _document.FixedSize = cFixedSize.Checked;
        }

        private void cDoubleSide_CheckedChanged(object sender, EventArgs e)
        {
            _document.DoubleSide = cDoubleSide.Checked;
        }

        private void bDocBackground_SelectedColorChanged(object sender, ColorEventArgs e)
        {
            _document.BackColor = bDocBackground.SelectedColor;
        }

		/// <summary>
		/// Loads a template file into the current document. Any exception from Template.Load is
		/// shown with its message, and because the assignment never happens, the document keeps its
		/// previous template.
		/// </summary>
		private void OpenTemplate(object sender, EventArgs e)
		{
            // The filter is set on each call because openFileDialog is shared with bLoad_Click and
            // CleanHtmlClick, which set their own filters.
            openFileDialog.Filter = FileDialogHelper.GetOpenFilter(new Dictionary<string, string>() { { string.Format(ml.ml_string(857, "Plantillas de {0}"), "Cydaro"), "*.xml" } });
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    _document.Template = Template.Load(openFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    ShowError(string.Format(ml.ml_string(576, "La plantilla especificada no se ha podido cargar.\r\nMotivo: {0}"), ex.Message));
                }
            }
		}

		/// <summary>
		/// The template editor is owned by this form but shown modelessly, so the main form stays
		/// usable. No reference to it is kept here.
		/// </summary>
		private void ShowTemplateEditor(object sender, EventArgs e)
		{
            TemplateEditor templateEditor = new TemplateEditor();
            templateEditor.Owner = this;
            templateEditor.Show();
		}

		private void ShowAboutWindow(object sender, EventArgs e)
		{
			// The About window is modal and is disposed as soon as it closes.
			using (About aboutWindow = new About())
            {
                aboutWindow.Owner = this;
                aboutWindow.ShowDialog(this);
            }
		}

		/// <summary>
		/// Menu entry for the CheckUpdate(bool) overload; this handler always passes true.
		/// </summary>
		private void CheckUpdate(object sender, EventArgs e)
		{
            CheckUpdate(true);
		}

		private void bUserGuide_Click(object sender, EventArgs e)
		{
            ShellUtils.OpenWebBrowser("http://www.sheets.example/help-guide/");
		}

        private void bHelpTricks_Click(object sender, EventArgs e)
        {
            ShellUtils.OpenWebBrowser("http://www.tips.example/trucos/");
        }

		private void bHelpPrint_Click(object sender, EventArgs e)
		{
            // Shows static help about printing background colours, with an information icon and OK
            // only.
            KryptonMessageBox.Show(this, ml.ml_string(574, "Para imprimir documentos con color de fondo, es necesario configurar la página de manera que te permita imprimir colores de fondo.\r\nPara ello, ve al menú del programa, y en la sección Configurar Página activa la opción \"Imprimir colores e imágenes de fondo\"\r\n\r\nAviso: para activar esta característica necesitas tener instalado Internet Explorer 8 en adelante."), ml.ml_string(573, "Información sobre impresión con color de fondo"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

        /// <summary>
        /// Hides every visible open form and leaves a tray icon. Double-clicking the icon shows
        /// again exactly the forms hidden here, then removes the icon. The lambda captures
        /// visibleForms, so it sees the list that the loop below fills after the handler is
        /// attached.
        /// </summary>
        private void bQATHide_Click(object sender, EventArgs e)
        {
            List<Form> visibleForms = new List<Form>();
            // The icon is created with components as its container, so an icon that is never
            // double-clicked is still released when Dispose disposes components.
            NotifyIcon notifyIcon = new NotifyIcon(components) { Icon = Chuletas.Properties.Resources.TrayIcon, Text = "Cydaro", Visible = true };
            notifyIcon.MouseDoubleClick += (a, b) =>
            {
                foreach (Form form in visibleForms)
                {
                    form.Show();
                }
                notifyIcon.Visible = false;
                notifyIcon.Dispose();
            };
            // Forms that are already hidden are not recorded, so they stay hidden when the forms
            // are restored.
            foreach (Form form in Application.OpenForms)
            {
                if (form.Visible)
                {
                    visibleForms.Add(form);
                    form.Hide();
                }
            }
        }

		private void kryptonRibbon_SelectedTabChanged(object sender, EventArgs e)
		{
			// Components of a ribbon tab are loaded when that tab becomes selected.
			LoadTabComponents(kryptonRibbon.SelectedTab);
		}

		/// <summary>
		/// The editor is disabled from DragEnter until either DragDrop or DragLeave, and both exit
		/// paths re-enable it. On drop, the data is handed to the editor as a DataObject.
		/// </summary>
		private void Main_DragDrop(object sender, DragEventArgs e)
		{
			_editor.Enabled = true;
			_editor.DoDragDrop((DataObject)e.Data);
		}

		private void Main_DragEnter(object sender, DragEventArgs e)
		{
			_editor.Enabled = false;
			// Every drag over the form is offered as a copy, whatever its content.
			e.Effect = DragDropEffects.Copy;
		}

		private void Main_DragLeave(object sender, EventArgs e)
		{
			_editor.Enabled = true;
		}

		/// <summary>
		/// Closing a document is cancelled when CheckDocumentSaved returns false for it.
		/// </summary>
		private void documentWorkspace_DocumentClosing(object sender, CancelEventArgs<Document> e)
		{
            if (!CheckDocumentSaved(e.Data))
            {
                e.Cancel = true;
            }
		}

        /// <summary>
        /// Unchecks the ribbon toggle that matches a closed dock panel. The panel's UniqueName must
        /// equal a DockControls member name, for example "Preview".
        /// </summary>
        private void DockControlClosed(object sender, CloseRequestEventArgs e)
        {
            try
            {
                // Enum.Parse throws ArgumentException for a name that is not in DockControls, and
                // the catch below ignores it. Members other than Preview and WebSearch pass
                // through the switch unchanged.
                DockControls control = (DockControls)Enum.Parse(typeof(DockControls), e.UniqueName);
                switch (control)
                {
                    case DockControls.Preview:
                        bShowPreview.Checked = false;
                        break;
                    case DockControls.WebSearch:
                        this.bWebSearch.Checked = false;
                        break;
                }
            }
            catch (ArgumentException) { } // si el control no pertenece a la enumeración
        }

        /// <summary>
        /// Each floating dock window gets no control box, a sizable tool-window border, and a
        /// position chosen by Windows.
        /// </summary>
        private void FloatingWindowAdding(object sender, FloatingWindowEventArgs e)
        {
            e.FloatingWindow.ControlBox = false;
            e.FloatingWindow.StartPosition = FormStartPosition.WindowsDefaultLocation;
            e.FloatingWindow.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            
            // Form chrome is turned off only when the OS major version is 6 or higher; earlier
            // versions keep the default.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                e.FloatingWindow.AllowFormChrome = false;
            }
        }

        /// <summary>
        /// Closing the form is cancelled unless CloseAllDocuments reports that every document
        /// closed.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !_documentWorkspace.CloseAllDocuments();
        }

        /// <summary>
        /// Saves settings changed during the session, such as PrintWarningShowed from
        /// ShowPrintWarning.
        /// </summary>
        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            Properties.Settings.Default.Save();
            Dispose();
        }

        /// <summary>
        /// Returning true marks a key as handled and stops further processing. Escape triggers
        /// bQATHide only while that button is visible, whichever control has focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Salirse de la visualización de ventanas
            if ((keyData == Keys.Escape) && this.bQATHide.Visible)
            {
                this.bQATHide.PerformClick();
                return true;
            }
            else if (_editor.ContainsFocus)
            {
                switch (keyData)
                {
                    // Ctrl+E selects all only while the editor has focus. Any other key goes on
                    // to the form's own processing.
                    case Keys.Control | Keys.E:
                        _editor.SelectAll();
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Pushes one changed document property into its control. _disableUpdates stays raised for
        /// the whole switch and is lowered in finally, even when a setter throws. Property names
        /// not listed below are ignored.
        /// </summary>
        private void DocumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _disableUpdates = true;
            try
            {
                switch (e.PropertyName)
                {
                    case "Size":
                        // Width and height are cast to decimal for the numeric boxes.
                        this.docWidth.Value = (decimal)_document.Size.Width;
                        this.docHeight.Value = (decimal)_document.Size.Height;
                        break;
                    case "SizeUnit":
                        this.docSizeUnit.SelectedItem = _document.SizeUnit;
                        break;
                    case "Zoom":
                        // During a live preview the document holds a trial value. Skipping the
                        // menu reselection keeps the menu marking the committed choice rather than
                        // the hovered one.
                        if (!_editor.IsInLivePreview)
                        {
                            UIHelpers.SelectMenuItem(bZoom.ContextMenuStrip, _document.Zoom);
                        }
                        break;
                    case "Style":
                        // The style's CSS is pushed to the editor only when it is not in HTML code
                        // mode; the menu check below is independent of that.
                        if (!_editor.HtmlCodeEditor)
                        {
                            _editor.Style = Style.GetCSS(_document.Style);
                        }
                        if (!_editor.IsInLivePreview)
                        {
                            UIHelpers.SelectMenuItem(bDocStyle.ContextMenuStrip, _document.Style);
                        }
                        break;
                    case "Spacing":
                        if (!_editor.IsInLivePreview)
                        {
                            UIHelpers.SelectMenuItem(bSpacing.ContextMenuStrip, _document.Spacing);
                        }
                        break;
                    case "FixedSize":
                        this.cFixedSize.Checked = _document.FixedSize;
                        break;
                    case "ContourBox":
                        cContourBox.Checked = _document.ContourBox;
                        break;
                    case "DoubleSide":
                        cDoubleSide.Checked = _document.DoubleSide;
                        break;
                    case "Template":
                        UIHelpers.SelectMenuItem<Template>(bDocTemplate.KryptonContextMenu, _document.Template);
                        break;
                    case "BackColor":
                        this.bDocBackground.SelectedColor = _document.BackColor;
                        break;
                    case "Tags":
                        this.docTags.Text = _document.Tags;
                        break;
                    case "Title":
                        docTitle.Text = _document.Title;
                        // The caption is built as "title - product name". A null or empty title is
                        // replaced by the untitled text.
                        Text = string.Format("{0} - {1}", !string.IsNullOrEmpty(_document.Title) ? _document.Title : ml.ml_string(578, "Sín título"), "Cydaro");
                        break;
                    case "Subject":
                        UIHelpers.SelectComboBoxItem<WebSubject>(docSubject, _document.Subject);
                        break;
                    case "Course":
                        UIHelpers.SelectComboBoxItem<WebCourse>(docCourse, _document.Course);
                        break;
                    case "Language":
                        UIHelpers.SelectComboBoxItem<WebLanguage>(docLanguage, _document.Language);
                        break;
                }
            }
            finally
            {
                _disableUpdates = false;
            }
        }

        /// <summary>
        /// A save uploads the document with false as the second argument, then reports the file
        /// name only; for example, C:\docs\notes.cht shows notes.cht.
        /// </summary>
        private void DocumentSaved(object sender, EventArgs<string> e)
        {
            UploadDocument(_document, false);
            mainStatusStrip.UpdateStatusText(string.Format(ml.ml_string(577, "Documento guardado como {0}"), Path.GetFileName(e.Data)), null);
        }

        /// <summary>
        /// Printing triggers the same upload as saving, with false as the second argument.
        /// </summary>
        private void DocumentPrinted(object sender, EventArgs e)
        {
            UploadDocument(_document, false);
        }

        /// <summary>
        /// The editor raises this event to ask the form to open a file path through the normal
        /// LoadFile path.
        /// </summary>
        private void EditorLoadExternalFile(object sender, EventArgs<string> eventArgs)
        {
            LoadFile(eventArgs.Data);
        }

        #endregion

        #region UI

        /// <summary>
        /// Moves subscriptions from the previous editor and document to the current ones. The old
        /// pair is unhooked first, and only when one existed, so handlers are never attached twice;
        /// on the first call, with _editor null, the old-pair step is skipped and only hooking
        /// happens.
        /// </summary>
        private void documentWorkspace_DocumentChanged(object sender, EventArgs e)
        {
            // Solo des-enganchamos los eventos si ya perteneciamos a un editor!!!
            if (_editor != null)
            {
                _editor.UpdateUI -= UpdateEditorUI;
                _editor.Printed -= DocumentPrinted;
                _editor.DoingOperation -= CurrentEditorDoingOperation;

                _document.Saved -= DocumentSaved;
                _document.PropertyChanged -= DocumentPropertyChanged;
            }

            _editor = _documentWorkspace.CurrentEditor;
            _document = _documentWorkspace.CurrentDocument;

            _editor.UpdateUI += UpdateEditorUI;
            _editor.Printed += DocumentPrinted;
            _editor.DoingOperation += CurrentEditorDoingOperation;

            _document.Saved += DocumentSaved;
            _document.PropertyChanged += DocumentPropertyChanged;
            // This is called after PropertyChanged is hooked, so its notifications reach
            // DocumentPropertyChanged and refresh the controls for the new document.
            _document.NotifyAllPropertiesChanged();

            // The HTML-editing and spell-check toggles are not handled in DocumentPropertyChanged,
            // so they are read directly from the editor here.
            bEditHtml.Checked = _editor.HtmlCodeEditor;
            bSpellChecker.Checked = _editor.SpellChecker;
        }

        /// <summary>
        /// Calls DisableModifiers before a side change.
        /// </summary>
        private void BeforeSideChange(object sender, EventArgs e)
        {
            DisableModifiers();
        }

        #endregion

        #region Load file

		private void bNewDocument_Click(object sender, EventArgs e)
		{
            // Delegates to LoadEmptyDocument.
            LoadEmptyDocument();
		}

		private void bNewWebDocument_Click(object sender, EventArgs e)
		{
            // Opens the web editor page in the browser; no document is created locally.
            ShellUtils.OpenWebBrowser("http://www.sheets.example/cheat-sheet-editor/");
		}

		private void bLoad_Click(object sender, EventArgs e)
		{
            // Sets the default extension and a filter with three groups: cheat sheets, Word
            // formats and HTML.
            openFileDialog.DefaultExt = "cht";
            openFileDialog.Filter = FileDialogHelper.GetOpenFilter(new Dictionary<string, string>() { { ml.ml_string(858, "Chuleta"), "*.cht" }, { ml.ml_string(588, "Archivos de Word"), "*.rtf;*.doc;*.docx" }, { ml.ml_string(587, "Documentos HTML"), "*.htm;*.html" } });
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                LoadFile(openFileDialog.FileName);
            }
		}

        #endregion

        #region Save

        private void bSave_Click(object sender, EventArgs e)
        {
            // Saves through SaveDocument with false as the second argument.
            SaveDocument(_document, false);
        }

        private void bSaveCht_Click(object sender, EventArgs e)
        {
            // Each Save As button picks its DocumentFormat and passes false as the last argument
            // to SaveAs.
            SaveAs(_document, DocumentFormat.Cht, false);
        }

        private void bSaveWord_Click(object sender, EventArgs e)
        {
            SaveAs(_document, DocumentFormat.Word, false);
        }

        private void bSavePdf_Click(object sender, EventArgs e)
        {
            SaveAs(_document, DocumentFormat.Pdf, false);
        }

        private void bSaveHtml_Click(object sender, EventArgs e)
        {
            SaveAs(_document, DocumentFormat.Html, false);
        }

        private void bSaveHtmlZoom_Click(object sender, EventArgs e)
        {
            SaveAs(_document, DocumentFormat.StyledHtml, false);
        }

        #endregion

        #region Print 

        /// <summary>
        /// All three print paths share the same sequence. The document is validated with false,
        /// then the one-time warning is passed, and only then is ApplyStylesOnPrinting set from the
        /// current layout's ShowCheatSheetTools before printing.
        /// </summary>
        private void Print(object sender, EventArgs e)
        {
            if (ValidateDocument(_document, false) && ShowPrintWarning())
            {
                _editor.ApplyStylesOnPrinting = _currentLayout.ShowCheatSheetTools;
                _editor.ShowPrintDialog();
            }
        }

        private void PrintQuick(object sender, EventArgs e)
        {
            if (ValidateDocument(_document, false) && ShowPrintWarning())
            {
                _editor.ApplyStylesOnPrinting = _currentLayout.ShowCheatSheetTools;
                _editor.Print();
            }
        }

        private void PrintPreview(object sender, EventArgs e)
        {
            if (ValidateDocument(_document, false) && ShowPrintWarning())
            {
                _editor.ApplyStylesOnPrinting = _currentLayout.ShowCheatSheetTools;
                _editor.ShowPrintPreviewDialog();
            }
        }

        /// <summary>
        /// Returns true without a dialog in international mode, once the warning has been accepted,
        /// or in the text-editor layout. Otherwise the warning is modal: OK records
        /// PrintWarningShowed, saved to disk on form close, and any other result blocks printing.
        /// </summary>
        private bool ShowPrintWarning()
        {
            if (LanguageManager.InternationalMode || Properties.Settings.Default.PrintWarningShowed || CurrentLayout.Type == LayoutType.TextEditor)
            {
                return true;
            }

            using (PrintWarning w = new PrintWarning())
            {
                w.Owner = this;
                if (w.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    Properties.Settings.Default.PrintWarningShowed = true;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Page setup
        private void ConfigurePage(object sender, EventArgs e)
        {
            // Opens the editor's page setup dialog.
            _editor.ShowPageSetupDialog();
        }
        #endregion

        #region Upload to the server

        /// <summary>
        /// An explicit upload validates and uploads with true, unlike the automatic uploads after
        /// saving and printing, which pass false.
        /// </summary>
        private void bUploadDocument_Click(object sender, EventArgs e)
        {
            if (ValidateDocument(_document, true))
            {
                UploadDocument(_document, true);
            }
        }

        /// <summary>
        /// Chooses an HTML file and a destination, cleans and reformats the file, and writes it in
        /// the encoding detected when it was loaded. Cancelling either dialog skips the work.
        /// </summary>
        private void CleanHtmlClick(object sender, EventArgs e)
        {
            openFileDialog.Title = ml.ml_string(586, "Escoge el archivo HTML que quieres limpiar");
            openFileDialog.Filter = FileDialogHelper.GetOpenFilter(new Dictionary<string, string>() { { ml.ml_string(585, "Archivos HTML"), "*.html; *.htm" } });
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The save dialog reuses the open filter and starts in the source file's folder.
                SaveFileDialog saveFile = new SaveFileDialog() { Filter = openFileDialog.Filter, InitialDirectory = Path.GetDirectoryName(openFileDialog.FileName), Title = ml.ml_string(584, "Escoge la ruta donde guardar el archivo limpiado") };
                if (saveFile.ShowDialog() == DialogResult.OK)
                {
                    HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
                    html.DetectEncodingAndLoad(openFileDialog.FileName);

                    HtmlCleaner cleaner = new HtmlCleaner() { ImagePath = null };
                    cleaner.Clean(html);

                    HtmlFormatter formatter = new HtmlFormatter() { Format = true, SyntaxHighlight = false };
                    string cleanedHtml = formatter.ProcessDocument(html);

                    File.WriteAllText(saveFile.FileName, cleanedHtml, html.Encoding);
                    mainStatusStrip.UpdateStatusText(string.Format(ml.ml_string(583, "Archivo {0} limpiado y guardado como {1}"), Path.GetFileName(openFileDialog.FileName), Path.GetFileName(saveFile.FileName)), null);
                }
            }
            // The title is reset after either dialog is cancelled too, because openFileDialog is
            // shared with other handlers.
            openFileDialog.Title = string.Empty;
        }

        #endregion

        #region Recent files

        private void LoadRecentFile(string path)
        {
            // Recent files open through the same LoadFile path as the other file sources.
            LoadFile(path);
        }

        #endregion

        #region StatusStrip

        /// <summary>
        /// Maps the editor's current operation to a status message. Operations other than pasting
        /// and drag-drop processing send null.
        /// </summary>
        private void CurrentEditorDoingOperation(object sender, EventArgs<Operation> e)
        {
            string message = null;
            switch (e.Data)
            {
                case Operation.Pasting:
                    message = ml.ml_string(582, "Pegando texto");
                    break;
                case Operation.ProcessingDragDrop:
                    message = ml.ml_string(581, "Procesando elementos arrastrados");
                    break;
            }
            mainStatusStrip.UpdateStatusText(message, null);
        }

        private void UpdateStatusBar(object sender, ProgressChangedEventArgs<string> e)
        {
            // A null or empty status text is replaced by the ready text, and the progress
            // percentage is passed along unchanged.
            mainStatusStrip.UpdateStatusText((string.IsNullOrEmpty(e.UserState)) ? ml.ml_string(580, "Listo") : e.UserState, e.ProgressPercentage);
        }

        #endregion

        #region Live preview

        // -- Font --
        private void PreviewFontFamily(object sender, FontComboBoxHoverEventArgs e)
        {
            // A preview starts only when the hovered font differs from the current one.
            // StartLivePreview receives the current name and a callback that writes it back, and
            // only then is the hovered name applied.
            if (_editor.SelectionFontName != e.Family.Name)
            {
                _editor.StartLivePreview(_editor.SelectionFontName, (initialState) => _editor.SelectionFontName = initialState.ToString());
                _editor.SelectionFontName = e.Family.Name;
            }
        }

        private void PreviewFontSize(object sender, ComboBoxHoverEventArgs e)
        {
            // Uses the same pattern for size. e.Item is unboxed with (int), so it must hold a
            // boxed int.
            if (_editor.SelectionFontSize != (int)e.Item)
            {
                _editor.StartLivePreview(_editor.SelectionFontSize, (initialState) => _editor.SelectionFontSize = (int)initialState);
                _editor.SelectionFontSize = (int)e.Item;
            }
        }

        // -- Paragraph (level titles)
        private void PreviewHeading1(object sender, EventArgs e)
        {
            // Each heading level and Normal share PreviewHeading.
            PreviewHeading(System.Windows.Forms.ParagraphStyle.Level1Title);
        }

        private void PreviewHeading2(object sender, EventArgs e)
        {
            PreviewHeading(System.Windows.Forms.ParagraphStyle.Level2Title);
        }

        private void PreviewHeading3(object sender, EventArgs e)
        {
            PreviewHeading(System.Windows.Forms.ParagraphStyle.Level3Title);
        }

        private void PreviewHeading4(object sender, EventArgs e)
        {
            PreviewHeading(System.Windows.Forms.ParagraphStyle.Level4Title);
        }

        private void PreviewParagraph(object sender, EventArgs e)
        {
            PreviewHeading(System.Windows.Forms.ParagraphStyle.Normal);
        }

        private void PreviewHeading(System.Windows.Forms.ParagraphStyle style)
        {
            // The restore callback casts the stored initial state back to ParagraphStyle.
            if (_editor.SelectionParagraphStyle != style)
            {
                _editor.StartLivePreview(_editor.SelectionParagraphStyle, (initialState) => _editor.SelectionParagraphStyle = (System.Windows.Forms.ParagraphStyle)initialState);
                _editor.SelectionParagraphStyle = style;
            }
        }

        // --- Layout ---
        private void ZoomLivePreview(System.Windows.Forms.ToolStripMenuItem sender, float value)
        {
            // Zoom, spacing and style previews change the document rather than the editor
            // selection, so their restore callbacks write back to _document.
            if (_document.Zoom != value)
            {
                _editor.StartLivePreview(_document.Zoom, (initialState) => _document.Zoom = (float)initialState);
                _document.Zoom = value;
            }
        }

        private void SpacingLivePreview(System.Windows.Forms.ToolStripMenuItem sender, float? value)
        {
            // Spacing is nullable, so a null and a numeric value compare unequal. Switching
            // between them therefore starts a preview.
            if (_document.Spacing != value)
            {
                _editor.StartLivePreview(_document.Spacing, (initialState) => _document.Spacing = (float?)initialState);
                _document.Spacing = value;
            }
        } 

        private void StyleLivePreview(System.Windows.Forms.ToolStripMenuItem sender, Style value)
        {
            // The object casts make this a reference comparison, so two distinct Style instances
            // count as different even if Style defines its own ==.
            if ((object)_document.Style != (object)value)
            {
                _editor.StartLivePreview(_document.Style, (initialState) => _document.Style = (Style)initialState);
                _document.Style = value;
            }
        } 

        // End preview
        private void EndPreview(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Closing the drop-down ends the preview, passing true.
            _editor.EndLivePreview(true);
        }

        // End after 5ms, for fonts only
        private void EndFontPreview(object sender, EventArgs e)
        {
            // Font previews end on the first tick of a 5 ms timer instead of at once. The tick
            // disables the timer first so that it runs only once.
            System.Windows.Forms.Timer endPreviewTimer = new System.Windows.Forms.Timer() { Interval = 5 };
            endPreviewTimer.Tick += (a, b) =>
            {
                endPreviewTimer.Enabled = false;
                _editor.EndLivePreview(true);
            };
            endPreviewTimer.Enabled = true;
        }

        #endregion

        /// <summary>
        /// Disposes the designer components, including any tray icon added by bQATHide_Click,
        /// before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
