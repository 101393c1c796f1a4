/*
 * Main ribbon window of the editor. It loads one document at startup and sends ribbon buttons,
 * commands and menus to the current DocumentEditor, which does the formatting, clipboard and
 * insertion work. Editor state comes back through UpdateEditorUI, which copies the selection's
 * formatting into the ribbon and raises contextual tabs through UpdateContext. While that copying
 * runs, the _disableUpdates flag keeps the change handlers from writing the same values back into
 * the editor. Tool handlers check the document's text and, where needed, its language, then call
 * DisableModifiers and open a dialog that works on the shared document workspace.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.ComponentModel;
using Chuletas.Properties;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Workspace;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Docking;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using MultiLang;

namespace Chuletas.UI
{
    internal partial class Main : KryptonForm
    {
        #region Fields
        /// <summary>
        /// Document being edited. UpdateEditorUI returns at once while it is null, but the Options
        /// handlers use it without a null check.
        /// </summary>
        private Document _document;
        private int _documentsCreated = 0;
        /// <summary>
        /// Editor for the current document. Every formatting and clipboard handler calls it
        /// directly, so it must be set before any ribbon event can fire.
        /// </summary>
        private DocumentEditor _editor;
        /// <summary>
        /// True only while UpdateEditorUI writes editor state into ribbon controls.
        /// fontNameUpdated, fontSizeUpdated and DocSizeChanged check it, so these programmatic
        /// changes are not sent back to the editor or document as if the user had made them.
        /// </summary>
        private bool _disableUpdates = false;
        private Layout _currentLayout;
        #endregion

        #region Controls
        private IContainer components;
        private KryptonManager kryptonManager;
        private KryptonRibbon kryptonRibbon;
        private KryptonRibbonTab tabGeneral;
        private KryptonRibbonTab tabInsert;
        private KryptonRibbonTab tabOptions;
        private KryptonRibbonTab tabInformation;
        private KryptonRibbonTab tabHelp;
        private KryptonRibbonGroupTextBox docTitle;
        private KryptonRibbonGroupComboBox docSubject;
        private KryptonRibbonGroup groupInfo;
        private KryptonRibbonGroupComboBox docCourse;
        private KryptonRibbonGroupComboBox docLanguage;
        private KryptonRibbonGroupButton bSize;
        private KryptonRibbonGroupLabel lblDocWidth;
        private KryptonRibbonGroupNumericUpDown docWidth;
        private KryptonRibbonGroupLabel lblDocHeight;
        private KryptonRibbonGroupNumericUpDown docHeight;
        private KryptonRibbonGroupButtonEx bDocTemplate;
        private KryptonRibbonGroupButtonEx bDocStyle;
        private SymbolGallery symbolGallery;
        private KryptonRibbonGroupFontComboBox fontName;
        private KryptonRibbonGroupComboBoxEx fontSize;
        private KryptonRibbonGroupClusterButton bItalic;
        private KryptonRibbonGroupClusterButton bUnderline;
        private KryptonRibbonGroupClusterButton bSubscript;
        private KryptonRibbonGroupClusterButton bSuperscript;
        private KryptonRibbonGroupClusterButton bEraseFormat;
        private KryptonRibbonGroupClusterButton bAlignCenter;
        private KryptonRibbonGroupClusterButton bAlignLeft;
        private KryptonRibbonGroupClusterButton bList;
        private KryptonRibbonGroupClusterButton bOrderedList;
        private KryptonRibbonGroupButtonEx bTitle;
        private KryptonRibbonGroupClusterButton bAlignRight;
        private KryptonRibbonGroupClusterButton bAlignJustify;
        private KryptonRibbonGroupButton bWebSearch;
        private KryptonRibbonGroupButton bTranslator;
        private KryptonRibbonGroupButton bCompressText;
        private KryptonRibbonGroupButton bSpellChecker;
        private KryptonRibbonGroupButtonEx bSearch;
        private KryptonClientPanel kryptonClientPanel;
        private KryptonRibbonGroupClusterButton bBold;
        private KryptonRibbonGroupClusterColorButton bBackcolor;
        private KryptonRibbonGroupClusterColorButton bForecolor;
        private KryptonRibbonGroup groupFont;
        private KryptonRibbonGroup groupParagraph;
        private KryptonRibbonGroupClusterButton bEditHtml;
        private KryptonRibbonGroupCheckBox cContourBox;
        private KryptonRibbonGroupCheckBox cDoubleSide;
        private KryptonRibbonGroupCheckBox cFixedSize;
        private KryptonRibbonGroupButtonEx bZoom;
        private KryptonRibbonGroupButtonEx bSpacing;
        private KryptonRibbonGroupColorButton bDocBackground;
        private KryptonCommand undoCommand;
        private KryptonCommand redoCommand;
        private OpenFileDialog openFileDialog;
        private KryptonRibbonGroupTextBox docTags;
        private KryptonRibbonGroupButtonEx bWindowColors;
        private KryptonCommand copyCommand;
        private KryptonCommand cutCommand;
        private KryptonCommand pasteCommand;
        private SaveFileDialog saveDocumentFileDialog;
        private KryptonRibbonGroup groupPrinting;
        private KryptonRibbonGroup groupSize;
        private ButtonSpecAny bQATHide;
        private KryptonContextMenuItem bSaveHtmlZoom;
        private KryptonRibbonGroupButtonEx bLayout;
        private KryptonRibbonGroupButton bShowPreview;
        private DateTimeMenu dateTimeMenu;
        private KryptonRibbonGroupButton bHelpTricks;
        private KryptonContextMenu menuTextCase;
        private KryptonRibbonGroup groupTools;
        private KryptonRibbonGroup groupInsertElements;
        private KryptonRibbonGroup groupSymbols;
        private KryptonRibbonGroupButtonEx bLanguage;
        private ButtonSpecAny bDetectLanguage;
        private ButtonSpecAny bGenerateKeywords;
        /// <summary>
        /// Shared workspace handed to the tool dialogs so they can act on the open documents; the
        /// Documents property also reads from it.
        /// </summary>
        private DocumentWorkspace _documentWorkspace;
        private KryptonDockingManager kryptonDockingManager;
        private KryptonRibbonGroupButton bDesktopLayout;
        private KryptonRibbonGroupComboBox docSizeUnit;
        private MainStatusStrip mainStatusStrip;
        #endregion

        #region Constructor
        /// <summary>
        /// Startup runs in a fixed order. The saved language is loaded and settings may be migrated
        /// before any dialog is built, then the welcome dialog may appear, and only then are the
        /// form and editor created and one initial document loaded. path names a file to open; null
        /// or empty gives a blank document, and on a first run outside international mode path is
        /// ignored in favour of the welcome document.
        /// </summary>
        public Main(string path = null)
        {
            LanguageManager.LoadDefault();
            ShellUtils.LoadWindowIcon(this);

            DateTime lastExecution = Properties.Settings.Default.LastExecution;
            // A stored LastExecution equal to DateTime.MinValue, or any date in the year 2000,
            // counts as a first run.
            bool firstExecution = (lastExecution == DateTime.MinValue || lastExecution.Year == 2000);

            // Actualizar a nueva configuración
            if (firstExecution && !Properties.Settings.Default.ConfigReset) 
            {
                // Upgrade migrates previously stored settings into the current ones and Save
                // writes them out. The first-run test is then repeated on the migrated
                // LastExecution, so a user whose settings carried over is not treated as new. The
                // ConfigReset setting skips this step entirely.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.Save();

                lastExecution = Properties.Settings.Default.LastExecution;
                firstExecution = (lastExecution == DateTime.MinValue || lastExecution.Year == 2000);
            }

            // Si es la primera ejecución o, a partir de septiembre, es la primera ejecución del mes
            // mostrar el diálogo de bienvenida
            if (firstExecution || (DateTime.Now.Month >= 9 && (DateTime.Now - lastExecution).Days > DateTime.Now.Day))
            {
                // From September on, the welcome dialog appears when the days since the last run
                // exceed today's day of the month. On 15 October, a last run on 20 September gives
                // 25 > 15 and shows it, while a last run on 3 October gives 12 > 15, false, and
                // skips it. Before September only a first run shows it.
                using (Welcome welcome = new Welcome())
                    welcome.ShowDialog();
            }

            // Actualizar última ejecución
            Properties.Settings.Default.LastExecution = DateTime.Now;

            // Controls and editor are created only after the welcome dialog has closed, and before
            // the initial document is loaded.
            InitializeComponent();
            InitializeEditor();

            // Si es la primera vez que se ejecuta y no está activo
            // el modo internacional, mostrar el documento de ayuda sobre el idioma
            if (firstExecution && !LanguageManager.InternationalMode)
            {
                // The bundled welcome document is parsed with FormatCht and loaded as the first
                // document. A first run in international mode falls through to the path checks
                // below instead.
                Document document = FormatCht.LoadContent(Resources.WelcomeDocument);
                LoadDocument(document);
            }
            else if (string.IsNullOrEmpty(path))
            {
                LoadEmptyDocument(); // Crear un documento nuevo
            }
            else
            {
                LoadFile(path);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read from the workspace on each access rather than cached here, so it always reflects
        /// the documents currently open.
        /// </summary>
        public Document[] Documents
        {
            get
            {
                return _documentWorkspace.Documents;
            }
        }
        public Document CurrentDocument
        {
            get { return _document; }
        }
        public DocumentEditor CurrentEditor
        {
            get { return _editor; }
        }
        #endregion

        #region Handlers (Application)
        // Mostrar configuración de la aplicación
        private void ShowAppOptions(object sender, EventArgs e)
        {
            // Modal settings dialog owned by this form, disposed when it closes.
            using (Settings optionsDialog = new Settings() { Owner = this })
                optionsDialog.ShowDialog(this);
        }

        // Salir de la aplicación
        private void ExitApplication(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion

        #region Handlers (Editor UI)
        /// <summary>
        /// Handles UpdateEditorUI event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void UpdateEditorUI(object sender, EventArgs e)
        {
            // Before any document is loaded there is no editor state to show.
            if (_document == null)
                return;

            // Set before any control is touched and cleared in finally, so an exception while
            // reading the editor cannot leave the change handlers muted for good.
            _disableUpdates = true;

            try
            {
                // Character and paragraph controls are refreshed only when text can be formatted.
                // Otherwise they keep their last values, and the groups below are disabled.
                bool canEdit = _editor.CanFormatText;

                // Formato de caracteres
                if (canEdit)
                {
                    fontName.Text = _editor.SelectionFontName;
                    fontSize.SelectedItem = _editor.SelectionFontSize;
                    bBold.Checked = _editor.SelectionBold;
                    bItalic.Checked = _editor.SelectionItalic;
                    bUnderline.Checked = _editor.SelectionUnderline;
                    bSubscript.Checked = _editor.SelectionSubscript;
                    bSuperscript.Checked = _editor.SelectionSuperscript;

                    // Formato de párrafo
                    bList.Checked = _editor.SelectionBullets;
                    bOrderedList.Checked = _editor.SelectionNumbering;                    

                    // Exactly one alignment button is checked for the four known values; any other
                    // value leaves all four unchecked.
                    Alignment align = _editor.SelectionAlignment;
                    bAlignCenter.Checked = align == Alignment.Center;
                    bAlignLeft.Checked = align == Alignment.Left;
                    bAlignRight.Checked = align == Alignment.Right;
                    bAlignJustify.Checked = align == Alignment.Justify;
                }

                // Habilitar / Deshabilitar los grupos
                if (groupFont.Tag == null || _editor.CanFormatText != (bool)groupFont.Tag)
                {
                    // groupFont.Tag caches the enabled state last applied to the groups. It is
                    // null on the first call, which forces one pass; after that the five groups
                    // are re-enabled or disabled only when CanFormatText actually changes, not on
                    // every update.
                    groupFont.Tag = canEdit;
                    bDocStyle.Enabled = canEdit;
                    UIHelpers.SetRibbonGroupEnabled(groupFont, canEdit);
                    UIHelpers.SetRibbonGroupEnabled(groupParagraph, canEdit);
                    UIHelpers.SetRibbonGroupEnabled(groupTools, canEdit);
                    UIHelpers.SetRibbonGroupEnabled(groupInsertElements, canEdit);
                    UIHelpers.SetRibbonGroupEnabled(groupSymbols, canEdit);
                }
                // The spell-check button stays usable while its mode is on, so that it can switch it off.
                bSpellChecker.Enabled = canEdit || _editor.SpellChecker;

                // Detectar idioma / Generar palabras clave
                bDetectLanguage.Enabled = bGenerateKeywords.Enabled = (IsModifiersEnabled()) ?
                    ButtonEnabled.False : ButtonEnabled.True;

                // Quick Tools
                undoCommand.Enabled = _editor.CanUndo;
                // Undo and redo availability is re-read from the editor on each update, so the
                // commands follow the editor's history after every edit.
                redoCommand.Enabled = _editor.CanRedo;

                // Clipboard commands follow what the editor reports for the current selection.
                copyCommand.Enabled = _editor.CanCopy;
                cutCommand.Enabled = _editor.CanCut;
                pasteCommand.Enabled = _editor.CanPaste;

                // Called inside the try, so the ribbon changes UpdateContext makes also happen
                // with updates disabled.
                UpdateContext(); // Actualizar el contexto para que se muestre 
                // la pestaña del contexto selecionado (tabla, enlaces, imágenes, abreviaturas, etc)
            }
            finally
            {
                _disableUpdates = false;
            }
        }
        #endregion

        #region Contexts
        /// <summary>
        /// One designer per kind of selected object, built the first time that kind is selected and
        /// then kept for the life of the form. Its tab stays in the ribbon and is made visible
        /// through the ribbon's SelectedContext.
        /// </summary>
        private readonly Dictionary<Context, ContextualDesigner> _contextualDesigners =
            new Dictionary<Context, ContextualDesigner>();

        /// <summary>
        /// Each selected object is mapped to a context, and the context names are joined with
        /// commas in the order GetSelectedObjects returns them. A selected image inside a hyperlink
        /// could give "Image,Hyperlink". Every matching designer receives its object on each call,
        /// even when the joined string has not changed.
        /// </summary>
        private void UpdateContext()
        {
            // Obtener todos los objetos seleccionados
            HtmlObject[] objects = _editor.GetSelectedObjects();
            List<string> contextList = new List<string>();

            foreach (HtmlObject htmlObject in objects)
            {
                // Determinar el tipo de objeto
                Context context;
                // Factory for the designer. It runs only the first time its context appears, so
                // designers are never built for kinds of object the user never selects.
                LoadContextDesigner designerLoader;

                if (htmlObject is HtmlImage)
                {
                    context = Context.Image;
                    designerLoader = () =>
                    {
                        // Only the image designer receives the workspace; the other designers are
                        // built with no arguments.
                        return new ImageDesigner(_documentWorkspace);
                    };
                }
                else if (htmlObject is HtmlTable)
                {
                    context = Context.Table;
                    designerLoader = () => new TableDesigner();
                }
                else if (htmlObject is HtmlHyperlink)
                {
                    context = Context.Hyperlink;
                    designerLoader = () => new HyperlinkDesigner();
                }
                else if (htmlObject is HtmlAbbreviation)
                {
                    context = Context.Abbreviation;
                    designerLoader = () => new AbbreviationDesigner();
                }
                else
                {
                    // Objects of any other type add no context and get no designer.
                    continue;
                }

                // Duplicates are kept. Two selected images give "Image,Image", and the image
                // designer ends up holding the last of them.
                contextList.Add(context.ToString());

                // Si no existe el contexto, crearlo
                if (!_contextualDesigners.ContainsKey(context))
                {
                    // The tab's ContextName matches the name placed in the SelectedContext string,
                    // which is how the ribbon ties this tab to the context.
                    ContextualDesigner contextualDesigner = designerLoader();
                    contextualDesigner.Tab.ContextName = context.ToString();
                    kryptonRibbon.RibbonTabs.Add(contextualDesigner.Tab);
                    _contextualDesigners.Add(context, contextualDesigner);
                }

                // Notificar al contexto
                ContextualDesigner designer = _contextualDesigners[context];
                designer.Object = htmlObject;
            }

            // An empty string when no recognised object is selected, which selects no context.
            string currentContext = (contextList.Count > 0) ? string.Join(",", contextList.ToArray()) : string.Empty;

            // Si el contexto ha cambiado, actualicémoslo
            if (currentContext != kryptonRibbon.SelectedContext)
            {
                // The selected tab is moved only when the context string changes. A user who
                // switches tabs while the selection stays the same is not pulled back on every
                // update.
                kryptonRibbon.SelectedContext = currentContext;

                // Tabs are chosen by a fixed priority of Abbreviation, Hyperlink, Image and Table,
                // whatever the order in contextList. For "Image,Hyperlink" the hyperlink tab is
                // selected.
                foreach (Context context in new Context[] { Context.Abbreviation, Context.Hyperlink, Context.Image, Context.Table })
                {
                    if (contextList.Contains(context.ToString()))
                    {
                        kryptonRibbon.SelectedTab = _contextualDesigners[context].Tab;
                        break;
                    }
                }
            }
        }
        #endregion

        #region Handlers (Font)
        /// <summary>
        /// Ignored while UpdateEditorUI is filling the box. Otherwise it ends any live preview with
        /// true before applying the typed font name to the selection.
        /// </summary>
        private void fontNameUpdated(object sender, EventArgs e)
        {
            if (!_disableUpdates)
            {
                string fontName = this.fontName.Text;
                _editor.EndLivePreview(true);
                _editor.SelectionFontName = fontName;
            }
        }

        private void fontSizeUpdated(object sender, EventArgs e)
        {
            int fontSize;
            // Text that is not an integer fails TryParse and is ignored. "12" applies size 12,
            // while "12.5" or an empty box changes nothing.
            if (!_disableUpdates && int.TryParse(this.fontSize.Text, out fontSize))
            {
                _editor.EndLivePreview(true);
                _editor.SelectionFontSize = fontSize;
            }
        }

        /// <summary>
        /// Each toggle reads the editor's current state for the selection and writes the opposite.
        /// The buttons' Checked state is not set here; UpdateEditorUI sets it from the editor.
        /// </summary>
        private void bBold_Click(object sender, EventArgs e)
        {
            _editor.SelectionBold = !_editor.SelectionBold;
        }

        private void bItalic_Click(object sender, EventArgs e)
        {
            _editor.SelectionItalic = !_editor.SelectionItalic;
        }

        private void bUnderline_Click(object sender, EventArgs e)
        {
            _editor.SelectionUnderline = !_editor.SelectionUnderline;
        }

        private void bSubscript_Click(object sender, EventArgs e)
        {
            _editor.SelectionSubscript = !_editor.SelectionSubscript;
        }

        private void bSuperscript_Click(object sender, EventArgs e)
        {
            _editor.SelectionSuperscript = !_editor.SelectionSuperscript;
        }

        private void bList_Click(object sender, EventArgs e)
        {
            _editor.SelectionBullets = !_editor.SelectionBullets;
        }

        private void bOrderedList_Click(object sender, EventArgs e)
        {
            _editor.SelectionNumbering = !_editor.SelectionNumbering;
        }

        /// <summary>
        /// Alignment buttons set a fixed value instead of toggling, so clicking the active
        /// alignment again keeps it.
        /// </summary>
        private void bAlignLeft_Click(object sender, EventArgs e)
        {
            _editor.SelectionAlignment = Alignment.Left;
        }

        private void bAlignRight_Click(object sender, EventArgs e)
        {
            _editor.SelectionAlignment = Alignment.Right;
        }

        private void bAlignCenter_Click(object sender, EventArgs e)
        {
            _editor.SelectionAlignment = Alignment.Center;
        }

        private void bAlignJustify_Click(object sender, EventArgs e)
        {
            _editor.SelectionAlignment = Alignment.Justify;
        }

        private void bEnlargeFont_Click(object sender, EventArgs e)
        {
            // Raises the HTML font size of the selection by one step; the shrink handler lowers it
            // by one. No bounds are checked here.
            _editor.SelectionHtmlFontSize += 1;
        }

        private void bShrinkFont_Click(object sender, EventArgs e)
        {
            _editor.SelectionHtmlFontSize -= 1;
        }

        /// <summary>
        /// Indent and outdent are passed straight to the editor for the current selection.
        /// </summary>
        private void bDecreaseIndent_Click(object sender, EventArgs e)
        {
            _editor.Outdent();
        }

        private void bIncreaseIndent_Click(object sender, EventArgs e)
        {
            _editor.Indent();
        }
        #endregion

        #region Handlers (Paragraph)
        /// <summary>
        /// The heading menu items map to four title levels and Normal, and all of them go through
        /// SetParagraphStyle.
        /// </summary>
        private void bMenuHeading1_Click(object sender, EventArgs e)
        {
            SetParagraphStyle(ParagraphStyle.Level1Title);
        }

        private void bMenuHeading2_Click(object sender, EventArgs e)
        {
            SetParagraphStyle(ParagraphStyle.Level2Title);
        }

        private void bMenuHeading3_Click(object sender, EventArgs e)
        {
            SetParagraphStyle(ParagraphStyle.Level3Title);
        }

        private void bMenuHeading4_Click(object sender, EventArgs e)
        {
            SetParagraphStyle(ParagraphStyle.Level4Title);
        }

        private void bMenuHeadingParagraph_Click(object sender, EventArgs e)
        {
            SetParagraphStyle(ParagraphStyle.Normal);
        }

        private void SetParagraphStyle(ParagraphStyle style)
        {
            // Ends any live preview before the style is applied, in the same way as the font
            // handlers.
            _editor.EndLivePreview(true);
            _editor.SelectionParagraphStyle = style;
        }
        #endregion

        #region Handlers (Document tools)
        private void bEraseFormat_Click(object sender, EventArgs e)
        {
            _editor.ClearSelectionFormatting();
        }

        private void bBackcolor_SelectedColorChanged(object sender, ColorEventArgs e)
        {
            // Applies the button's currently selected color, not a value from e. That is why the
            // click handlers below can pass null.
            _editor.SelectionBackColor = this.bBackcolor.SelectedColor;
        }

        private void bForecolor_SelectedColorChanged(object sender, ColorEventArgs e)
        {
            _editor.SelectionForeColor = this.bForecolor.SelectedColor;
        }

        private void bBackcolor_Click(object sender, EventArgs e)
        {
            // Clicking the main part of the button reapplies the color it already shows.
            bBackcolor_SelectedColorChanged(sender, null);
        }

        private void bForecolor_Click(object sender, EventArgs e)
        {
            bForecolor_SelectedColorChanged(sender, null);
        }

        private void menuTextCaseAllUpper_Click(object sender, EventArgs e)
        {
            DoCaseTransformation(CaseTransformation.AllUpper);
        }

        private void menuTextCaseAllLower_Click(object sender, EventArgs e)
        {
            DoCaseTransformation(CaseTransformation.AllLower);
        }

        private void menuTextCaseAlternate_Click(object sender, EventArgs e)
        {
            DoCaseTransformation(CaseTransformation.AlternateUpperLower);
        }

        /// <summary>
        /// With no selected HTML (null or empty) the whole body is transformed; otherwise only the
        /// selection is replaced. Choosing all upper with nothing selected rewrites the case of the
        /// entire document.
        /// </summary>
        private void DoCaseTransformation(CaseTransformation transformation)
        {
            if (string.IsNullOrEmpty(_editor.SelectedHTML))
            {
                _editor.BodyHTML = TextCase.DoHtmlTransformation(_editor.BodyHTML, transformation);
            }
            else
            {
                _editor.SelectedHTML = TextCase.DoHtmlTransformation(_editor.SelectedHTML, transformation);
            }
        }

        // Mostrar cuadro de selección de fuente
        private void ShowFontDialog(object sender, EventArgs e)
        {
            // Modal font dialog working on the shared workspace, owned by this form and disposed
            // after it closes.
            using (FontSelector fontDialog = new FontSelector(_documentWorkspace) { Owner = this })
            {
                fontDialog.ShowDialog(this);
            }
        }

        #endregion

        #region Handlers (Edit/Clipboard)
        /// <summary>
        /// Edit commands pass straight to the editor. UpdateEditorUI sets their Enabled state.
        /// </summary>
        private void undoCommand_Execute(object sender, System.EventArgs e)
        {
            _editor.Undo();
        }

        private void redoCommand_Execute(object sender, EventArgs e)
        {
            _editor.Redo();
        }

        private void copyCommand_Execute(object sender, System.EventArgs e)
        {
            _editor.Copy();
        }

        private void cutCommand_Execute(object sender, System.EventArgs e)
        {
            _editor.Cut();
        }

        private void pasteCommand_Execute(object sender, System.EventArgs e)
        {
            _editor.Paste();
        }

        private void bPasteAsText_Click(object sender, System.EventArgs e)
        {
            // Paste variants differ only in the PasteMode given to the editor: plain text, or
            // ignoring font sizes.
            _editor.Paste(PasteMode.AsText);
        }

        private void bMenuPasteIgnoreSizes_Click(object sender, System.EventArgs e)
        {
            _editor.Paste(PasteMode.IgnoreFontSizes);
        }
        #endregion

        #region Handlers (Find & Replace)
        private void ShowSearchControl(object sender, System.EventArgs e)
        {
            // Search opens the navigation control docked on the left, while replace opens the
            // search-and-replace control floating.
            ShowDockControl(DockControls.Navigation, DockPosition.Left);
        }

        private void ShowReplaceControl(object sender, System.EventArgs e)
        {
            ShowDockControl(DockControls.SearchReplace, DockPosition.Floating);
        }
        #endregion

        #region Handlers (Tools)

        #region Translator
        private void ShowTranslator(object sender, EventArgs e)
        {
            // Modeless and not disposed here. Setting Owner keeps the window tied to the main
            // form.
            new Translator() { Owner = this }.Show();
        }
        #endregion

        #region Editar código HTML
        // Habilitar / Deshabilitar editor de código HTML
        private void bEditHtml_Click(object sender, EventArgs e)
        {
            // Checked is read before DisableModifiers and written back afterwards, to both the
            // button and the editor. Whatever DisableModifiers changes, the state the user clicked
            // is the one kept.
            bool htmlCodeEditor = bEditHtml.Checked;
            DisableModifiers();
            _editor.HtmlCodeEditor = bEditHtml.Checked = htmlCodeEditor;
        }
        #endregion

        #region Verificación de ortografía
        private void bSpellChecker_Click(object sender, EventArgs e)
        {
            // Both checks must pass, and the language is checked only when the document has text.
            // Only then are other modes turned off and spell checking set to the button's new
            // state.
            if (CheckDocumentHasText() && CheckLanguageSpecified())
            {
                bool checkSpelling = bSpellChecker.Checked;
                DisableModifiers();
                _editor.SpellChecker = checkSpelling;
            }

            // Re-synced from the editor in every case, so when a check fails the toggle caused by
            // the click is undone.
            bSpellChecker.Checked = _editor.SpellChecker;
        }
        #endregion

        #region Búsqueda web
        private void bWebSearch_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Checked matter; any other property change on the button is ignored.
            if (e.PropertyName != "Checked")
                return;

            if (bWebSearch.Checked)
            {
                ShowDockControl(DockControls.WebSearch, DockPosition.Right);
            }
            else
            {
                HideDockControl(DockControls.WebSearch);
            }
        }
        #endregion

        #region Comprimir texto
        private void bCompressText_Click(object sender, EventArgs e)
        {
            if (!CheckDocumentHasText())
                return;

            if (!CheckLanguageSpecified())
                return;

            // The document's language must be in the compressor's list; otherwise the user is told
            // and nothing else happens.
            if (Array.IndexOf(TextCompressor.AvailableLanguages, _document.Language.Value) < 0)
            {
                KryptonMessageBox.Show(this, ml.ml_string(572,"Lo sentimos, el servicio de compresión de textos no está disponible para el idioma actual del documento."),
                    ml.ml_string(567,"Aviso"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Modes are turned off only after every check has passed, just before the modal dialog
            // opens.
            DisableModifiers();

            using (TextCompression compressor = new TextCompression(_documentWorkspace) { Owner = this })
                compressor.ShowDialog(this);
        }
        #endregion

        #region Buscar sinónimos
        private void bReplaceSynonyms_Click(object sender, EventArgs e)
        {
            if (!CheckDocumentHasText())
                return;

            if (!CheckLanguageSpecified())
                return;

            // Same language check as text compression, against the synonym service's own list.
            if (Array.IndexOf(Synonyms.AvailableLanguages, _document.Language.Value) < 0)
            {
                KryptonMessageBox.Show(this, ml.ml_string(571,"Lo sentimos, el servicio de reemplazado por sinónimos no está disponible para el idioma actual del documento."),
                    ml.ml_string(567,"Aviso"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DisableModifiers();

            using (SynonymReplace synonymsDialog = new SynonymReplace(_documentWorkspace) { Owner = this })
                synonymsDialog.ShowDialog(this);
        }
        #endregion

        #region Resumen automático
        private void bSummarizer_Click(object sender, EventArgs e)
        {
            // Unlike compression and synonyms, the summarizer needs only text, not a specified
            // language.
            if (!CheckDocumentHasText())
                return;

            DisableModifiers();

            using (Summarizer summarizer = new Summarizer(_documentWorkspace) { Owner = this })
                summarizer.ShowDialog(this);
        }
        #endregion

        // Consultas a Wolfram Alpha
        private void bWolfram_Click(object sender, EventArgs e)
        {
            // Modeless query window on the workspace, owned by this form.
            new WolframAlpha(_documentWorkspace) { Owner = this }.Show();
        }

        // Mostrar editor de fórmulas
        private void ShowEquationEditor(object sender, EventArgs e)
        {
            // Modeless equation editor window on the workspace, owned by this form.
            new EquationEditor(_documentWorkspace) { Owner = this }.Show();
        }

        // Insertar imagen
        private void InsertImage(object sender, EventArgs e)
        {
            // The image filter is set each time before the dialog is shown. An image is inserted
            // only on OK; cancelling does nothing.
            openFileDialog.Filter = FileDialogHelper.GetImageFilter();
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                _editor.InsertImage(openFileDialog.FileName, false);
            }
        }
       
        #endregion

        #region Handlers (Insert Options)
        private void InsertHorizontalRule(object sender, EventArgs e)
        {
            // Inserts a horizontal rule through the editor, with the same false flag as the other
            // insert calls.
            _editor.InsertHorizontalRule(false);
        }

        private void InsertAbbreviation(object sender, EventArgs e)
        {
            // Inserts an abbreviation whose default text and title come from the localized string
            // table.
            _editor.InsertAbbreviation(ml.ml_string(570,"Ab."), ml.ml_string(2,"Abreviatura"), false);
        }

        private void InsertQuote(object sender, EventArgs e)
        {
            // Inserts a quote filled with localized filler text.
            _editor.InsertQuote(ml.ml_string(569,"Lorem ipsum dolor sit amet, consectetur adipiscing elit. Vestibulum a ante ut purus aliquam pellentesque. Suspendisse potenti. In sit amet risus quam, et egestas mauris. Nunc feugiat risus ut est facilisis condimentum. Sed et turpis velit, sit amet pharetra lacus."), false);
        }

        private void InsertSymbol(string symbol)
        {
            // The symbol goes in as plain text through InsertText, not as HTML.
            _editor.InsertText(symbol, false);
        }

        // Insertar hipervínculo
        private void InsertHyperlink(object sender, EventArgs e)
        {
            _editor.InsertHyperlink();
        }

        // Insertar palabra clave
        private void InsertKeyword(object sender, EventArgs e)
        {
            // A layout that keeps the keyword control hidden is overridden with Floating, so this
            // command always shows the control.
            ShowDockControl(DockControls.Keyword,
                CurrentLayout.KeywordControl == DockPosition.Hidden ? DockPosition.Floating : CurrentLayout.KeywordControl);
        }

        // Insertar tabla
        private void InsertTable(object sender, EventArgs e)
        {
            // Modeless table window on the workspace, owned by this form.
            new Table(_documentWorkspace) { Owner = this }.Show();
        }

        private void InsertChart(object sender, EventArgs e)
                {
                    // Modeless chart window on the workspace, owned by this form.
                    new Chart(_documentWorkspace) { Owner = this }.Show();
                }
        #endregion

        #region Handlers (Options)
        private void DocSizeChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates)
            {
                // Skipped while UpdateEditorUI is filling the boxes. Otherwise both spinners are
                // read on every change, converted from decimal to float, and set together as the
                // new size.
                _document.Size = new SizeF((float)docWidth.Value, (float)docHeight.Value);
            }
        }

        private void DocumentSizeUnitChanged(object sender, EventArgs e)
        {
            // Not guarded by _disableUpdates, so programmatic changes to the combo also reach the
            // document. The selected item must be a SizeUnit.
            _document.SizeUnit = (SizeUnit)docSizeUnit.SelectedItem;
        }

        /// <summary>
        /// The new language is stored as the default and the menu mark is moved. Per the message
        /// shown, it takes effect on the next start, and settings are saved right after the message
        /// is closed.
        /// </summary>
        private void ChangeLanguage(KryptonContextMenuItem sender, LanguageManager value)
        {
            // Cambiar idioma de la aplicación
            LanguageManager.SetDefaultLanguage(value.Value);

            // Cambiar icono de selección en el menú
            UIHelpers.SelectMenuItem(bLanguage.KryptonContextMenu, value);

            KryptonMessageBox.Show(this, ml.ml_string(568,"El cambio de idioma se aplicará la próxima vez que inicies la aplicación."), ml.ml_string(567,"Aviso"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            Properties.Settings.Default.Save();
        }

        private void ChangePalette(KryptonContextMenuItem sender, PaletteModeManager value)
        {
            // The palette applies to every Krypton control at once through the manager. The choice
            // is also kept in the UserTheme setting.
            kryptonManager.GlobalPaletteMode = value;

            UIHelpers.SelectMenuItem(bWindowColors.KryptonContextMenu, value);
            Properties.Settings.Default.UserTheme = value;
        }

        private void bShowPreview_Click(object sender, EventArgs e)
        {
            // Showing the preview uses the dock position from the current layout; unchecking the
            // button hides it.
            if (bShowPreview.Checked)

                ShowDockControl(DockControls.Preview, CurrentLayout.PreviewControl);

            else HideDockControl(DockControls.Preview);
        }
        #endregion
        #region Information
        private void ShowDocumentInfo(object sender, EventArgs e)
        {
            // Modal information dialog for the current document. Its strict mode follows the
            // UseDocumentAnalyzer setting.
            using (DocumentInfo documentInfo = new DocumentInfo(_document)
            {
                StrictMode = Properties.Settings.Default.UseDocumentAnalyzer,
                Owner = this
            })
                documentInfo.ShowDialog();
        }

        #endregion
    }
}
