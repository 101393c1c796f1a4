using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Chuletas.Properties;
using ComponentFactory.Krypton.Docking;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;

// ReSharper disable PossibleNullReferenceException

namespace Chuletas.UI
{
    internal partial class Main : KryptonForm
    {
        /// <summary>
        /// Builds the ribbon, menus, workspace and docking manager and wires their handlers. Layout
        /// is suspended and the ribbon held in BeginInit until the end, so items added to clusters
        /// and tabs are laid out once. The same undo, redo and paste commands drive both ribbon and
        /// quick access buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            KryptonRibbonGroupCluster clusterFontStyle;
            var resources = new ComponentResourceManager(typeof(Main));
            bBold = new KryptonRibbonGroupClusterButton();
            bItalic = new KryptonRibbonGroupClusterButton();
            bUnderline = new KryptonRibbonGroupClusterButton();
            bSubscript = new KryptonRibbonGroupClusterButton();
            bSuperscript = new KryptonRibbonGroupClusterButton();
            bBackcolor = new KryptonRibbonGroupClusterColorButton();
            bForecolor = new KryptonRibbonGroupClusterColorButton();
            bEraseFormat = new KryptonRibbonGroupClusterButton();
            bAlignLeft = new KryptonRibbonGroupClusterButton();
            bAlignCenter = new KryptonRibbonGroupClusterButton();
            bAlignRight = new KryptonRibbonGroupClusterButton();
            bAlignJustify = new KryptonRibbonGroupClusterButton();
            bList = new KryptonRibbonGroupClusterButton();
            bOrderedList = new KryptonRibbonGroupClusterButton();
            undoCommand = new KryptonCommand();
            redoCommand = new KryptonCommand();
            bEditHtml = new KryptonRibbonGroupClusterButton();
            copyCommand = new KryptonCommand();
            cutCommand = new KryptonCommand();
            pasteCommand = new KryptonCommand();
            bSearch = new KryptonRibbonGroupButtonEx();
            bWebSearch = new KryptonRibbonGroupButton();
            bCompressText = new KryptonRibbonGroupButton();
            bSpellChecker = new KryptonRibbonGroupButton();
            bTranslator = new KryptonRibbonGroupButton();
            fontName = new KryptonRibbonGroupFontComboBox();
            fontSize = new KryptonRibbonGroupComboBoxEx();
            menuTextCase = new KryptonContextMenu();
            bTitle = new KryptonRibbonGroupButtonEx();
            dateTimeMenu = new DateTimeMenu();
            _documentWorkspace = new DocumentWorkspace();
            docTitle = new KryptonRibbonGroupTextBox();
            docSubject = new KryptonRibbonGroupComboBox();
            docCourse = new KryptonRibbonGroupComboBox();
            docLanguage = new KryptonRibbonGroupComboBox();
            bDetectLanguage = new ButtonSpecAny();
            docTags = new KryptonRibbonGroupTextBox();
            bGenerateKeywords = new ButtonSpecAny();
            bShowPreview = new KryptonRibbonGroupButton();
            bZoom = new KryptonRibbonGroupButtonEx();
            bSpacing = new KryptonRibbonGroupButtonEx();
            cContourBox = new KryptonRibbonGroupCheckBox();
            cDoubleSide = new KryptonRibbonGroupCheckBox();
            cFixedSize = new KryptonRibbonGroupCheckBox();
            bSize = new KryptonRibbonGroupButton();
            lblDocWidth = new KryptonRibbonGroupLabel();
            docWidth = new KryptonRibbonGroupNumericUpDown();
            lblDocHeight = new KryptonRibbonGroupLabel();
            docHeight = new KryptonRibbonGroupNumericUpDown();
            docSizeUnit = new KryptonRibbonGroupComboBox();
            bDocStyle = new KryptonRibbonGroupButtonEx();
            bDocBackground = new KryptonRibbonGroupColorButton();
            bDocTemplate = new KryptonRibbonGroupButtonEx();
            bHelpTricks = new KryptonRibbonGroupButton();
            bSaveHtmlZoom = new KryptonContextMenuItem();
            bLanguage = new KryptonRibbonGroupButtonEx();
            bWindowColors = new KryptonRibbonGroupButtonEx();
            bLayout = new KryptonRibbonGroupButtonEx();
            bDesktopLayout = new KryptonRibbonGroupButton();
            groupInsertElements = new KryptonRibbonGroup();
            groupSymbols = new KryptonRibbonGroup();
            symbolGallery = new SymbolGallery();
            groupTools = new KryptonRibbonGroup();
            bQATHide = new ButtonSpecAny();
            groupPrinting = new KryptonRibbonGroup();
            groupSize = new KryptonRibbonGroup();
            kryptonManager = new KryptonManager(components);
            kryptonRibbon = new KryptonRibbon();
            tabGeneral = new KryptonRibbonTab();
            groupFont = new KryptonRibbonGroup();
            groupParagraph = new KryptonRibbonGroup();
            tabInsert = new KryptonRibbonTab();
            tabOptions = new KryptonRibbonTab();
            tabInformation = new KryptonRibbonTab();
            groupInfo = new KryptonRibbonGroup();
            tabHelp = new KryptonRibbonTab();
            kryptonClientPanel = new KryptonClientPanel();
            openFileDialog = new OpenFileDialog();
            saveDocumentFileDialog = new SaveFileDialog();
            kryptonDockingManager = new KryptonDockingManager();
            mainStatusStrip = new MainStatusStrip();
            clusterFontStyle = new KryptonRibbonGroupCluster();
            var clusterFontColors = new KryptonRibbonGroupCluster();
            var clusterEraseFormat = new KryptonRibbonGroupCluster();
            var clusterAlign = new KryptonRibbonGroupCluster();
            var clusterList = new KryptonRibbonGroupCluster();
            var clusterIndent = new KryptonRibbonGroupCluster();
            var bDecreaseIndent = new KryptonRibbonGroupClusterButton();
            var bIncreaseIndent = new KryptonRibbonGroupClusterButton();
            var clusterUndoRedo = new KryptonRibbonGroupCluster();
            var bUndo = new KryptonRibbonGroupClusterButton();
            var bRedo = new KryptonRibbonGroupClusterButton();
            var groupEdit = new KryptonRibbonGroup();
            var tripleClipboard = new KryptonRibbonGroupTriple();
            var bCopy = new KryptonRibbonGroupButton();
            var bCut = new KryptonRibbonGroupButton();
            var bPaste = new KryptonRibbonGroupButtonEx();
            var menuPaste = new KryptonContextMenu();
            var menuPasteHeading = new KryptonContextMenuHeading();
            var menuPasteItems = new KryptonContextMenuItems();
            var bMenuPaste = new KryptonContextMenuItem();
            var bMenuPasteText = new KryptonContextMenuItem();
            var bMenuPasteIgnoreSizes = new KryptonContextMenuItem();
            var linesSearch = new KryptonRibbonGroupLines();
            var menuSearch = new KryptonContextMenu();
            var menuSearchItems = new KryptonContextMenuItems();
            var bMenuSearch = new KryptonContextMenuItem();
            var bMenuReplace = new KryptonContextMenuItem();
            var tripleToolsText = new KryptonRibbonGroupTriple();
            var tripleToolsLanguage = new KryptonRibbonGroupTriple();
            var bReplaceSynonyms = new KryptonRibbonGroupButton();
            var bSummarizer = new KryptonRibbonGroupButton();
            var linesFont = new KryptonRibbonGroupLines();
            var clusterFontSize = new KryptonRibbonGroupCluster();
            var bEnlargeFont = new KryptonRibbonGroupClusterButton();
            var bShrinkFont = new KryptonRibbonGroupClusterButton();
            var clusterTextCase = new KryptonRibbonGroupCluster();
            var bTextCase = new KryptonRibbonGroupClusterButton();
            var menuTextCaseHeading = new KryptonContextMenuHeading();
            var menuTextCaseItems = new KryptonContextMenuItems();
            var menuTextCaseAllUpper = new KryptonContextMenuItem();
            var menuTextCaseAllLower = new KryptonContextMenuItem();
            var menuTextCaseAlternate = new KryptonContextMenuItem();
            var linesParagraph = new KryptonRibbonGroupLines();
            var menuHeading = new ContextMenuStrip(components);
            var bMenuHeading1 = new ToolStripMenuItem();
            var bMenuHeading2 = new ToolStripMenuItem();
            var bMenuHeading3 = new ToolStripMenuItem();
            var bMenuHeading4 = new ToolStripMenuItem();
            var bMenuHeadingParagraph = new ToolStripMenuItem();
            var tripleInsertMedia = new KryptonRibbonGroupTriple();
            var bInsertEquation = new KryptonRibbonGroupButton();
            var bInsertImage = new KryptonRibbonGroupButton();
            var bInsertKeyword = new KryptonRibbonGroupButton();
            var tripleInsertInline = new KryptonRibbonGroupTriple();
            var bHorizontalLine = new KryptonRibbonGroupButton();
            var bDateAndTime = new KryptonRibbonGroupButton();
            var bInsertHyperlink = new KryptonRibbonGroupButton();
            var bAbbreviation = new KryptonRibbonGroupButton();
            var bInsertTable = new KryptonRibbonGroupButton();
            var linesTitleSubject = new KryptonRibbonGroupLines();
            var lblTitle = new KryptonRibbonGroupLabel();
            var lblSubject = new KryptonRibbonGroupLabel();
            var linesCourseLanguage = new KryptonRibbonGroupLines();
            var lblCourse = new KryptonRibbonGroupLabel();
            var lblLanguage = new KryptonRibbonGroupLabel();
            var linesTags = new KryptonRibbonGroupLines();
            var lblDocType = new KryptonRibbonGroupLabel();
            var triplePreview = new KryptonRibbonGroupTriple();
            var triplePrintOptions = new KryptonRibbonGroupTriple();
            var tripleSize = new KryptonRibbonGroupTriple();
            var linesSize = new KryptonRibbonGroupLines();
            var lblDocSizeUnit = new KryptonRibbonGroupLabel();
            var groupPresentation = new KryptonRibbonGroup();
            var triplePresentation = new KryptonRibbonGroupTriple();
            var groupGeneralHelp = new KryptonRibbonGroup();
            var tripleHelp = new KryptonRibbonGroupTriple();
            var bAbout = new KryptonRibbonGroupButton();
            var bUserGuide = new KryptonRibbonGroupButton();
            var tripleHelpPrint = new KryptonRibbonGroupTriple();
            var bHelpPrint = new KryptonRibbonGroupButton();
            var groupVersion = new KryptonRibbonGroup();
            var tripleVersion = new KryptonRibbonGroupTriple();
            var bCheckUpdate = new KryptonRibbonGroupButton();
            var contextImage = new KryptonRibbonContext();
            var contextTable = new KryptonRibbonContext();
            var separatorInfo1 = new KryptonRibbonGroupSeparator();
            var separatorInfo2 = new KryptonRibbonGroupSeparator();
            var bAppOptions = new ButtonSpecAppMenu();
            var bExit = new ButtonSpecAppMenu();
            var bNew = new KryptonContextMenuItem();
            var menuNewItems = new KryptonContextMenuItems();
            var menuNewHeading = new KryptonContextMenuHeading();
            var bNewDocument = new KryptonContextMenuItem();
            var bNewWebDocument = new KryptonContextMenuItem();
            var bLoad = new KryptonContextMenuItem();
            var bSave = new KryptonContextMenuItem();
            var bSaveAs = new KryptonContextMenuItem();
            var menuSaveAsItems = new KryptonContextMenuItems();
            var menuSaveAsHeader = new KryptonContextMenuHeading();
            var bSaveCht = new KryptonContextMenuItem();
            var bSaveWord = new KryptonContextMenuItem();
            var bSavePdf = new KryptonContextMenuItem();
            var bSaveHtml = new KryptonContextMenuItem();
            var separatorAppMenu1 = new KryptonContextMenuSeparator();
            var bUploadDocument = new KryptonContextMenuItem();
            var bDocProperties = new KryptonContextMenuItem();
            var bPrint = new KryptonContextMenuItem();
            var menuPrintItems = new KryptonContextMenuItems();
            var menuPrintHeader = new KryptonContextMenuHeading();
            var bMenuPrint = new KryptonContextMenuItem();
            var bPrintQuick = new KryptonContextMenuItem();
            var bPrintPreview = new KryptonContextMenuItem();
            var bConfigurePage = new KryptonContextMenuItem();
            var separatorAppMenu2 = new KryptonContextMenuSeparator();
            var bQATSave = new KryptonRibbonQATButton();
            var bQATPrint = new KryptonRibbonQATButton();
            var groupDesign = new KryptonRibbonGroup();
            var tripleDesign = new KryptonRibbonGroupTriple();
            var tripleLayout = new KryptonRibbonGroupTriple();
            var bQATUndo = new KryptonRibbonQATButton();
            var bQATRedo = new KryptonRibbonQATButton();
            var tripleInsertObjects = new KryptonRibbonGroupTriple();
            var bInsertChart = new KryptonRibbonGroupButton();
            var contextAbbreviation = new KryptonRibbonContext();
            var contextHyperlink = new KryptonRibbonContext();
            var bCleanHtml = new KryptonContextMenuItem();
            var tripleInsertQuote = new KryptonRibbonGroupTriple();
            var bInsertQuote = new KryptonRibbonGroupButton();
            var tripleWolfram = new KryptonRibbonGroupTriple();
            var bWolfram = new KryptonRibbonGroupButton();
            menuHeading.SuspendLayout();
            ((ISupportInitialize)kryptonRibbon).BeginInit();
            kryptonClientPanel.SuspendLayout();
            SuspendLayout();

            // Font style cluster
            clusterFontStyle.Items.AddRange(new KryptonRibbonGroupItem[] { bBold, bItalic, bUnderline, bSubscript, bSuperscript });
            bBold.ButtonType = GroupButtonType.Check;
            bBold.ImageSmall = Properties.Resources.text_bold;
            resources.ApplyResources(bBold, "bBold");
            bBold.Click += new EventHandler(bBold_Click);
            bItalic.ButtonType = GroupButtonType.Check;
            bItalic.ImageSmall = Properties.Resources.text_italic;
            resources.ApplyResources(bItalic, "bItalic");
            bItalic.Click += new EventHandler(bItalic_Click);
            bUnderline.ButtonType = GroupButtonType.Check;
            bUnderline.ImageSmall = Properties.Resources.text_underline;
            resources.ApplyResources(bUnderline, "bUnderline");
            bUnderline.Click += new EventHandler(bUnderline_Click);
            bSubscript.ButtonType = GroupButtonType.Check;
            bSubscript.ImageSmall = Properties.Resources.text_subscript;
            resources.ApplyResources(bSubscript, "bSubscript");
            bSubscript.Click += new EventHandler(bSubscript_Click);
            bSuperscript.ButtonType = GroupButtonType.Check;
            bSuperscript.ImageSmall = Properties.Resources.text_superscript;
            resources.ApplyResources(bSuperscript, "bSuperscript");
            bSuperscript.Click += new EventHandler(bSuperscript_Click);

            // Font colors cluster
            clusterFontColors.Items.AddRange(new KryptonRibbonGroupItem[] { bBackcolor, bForecolor });
            bBackcolor.ImageSmall = Properties.Resources.text_backcolor;
            bBackcolor.RecentColors = new Color[0];
            resources.ApplyResources(bBackcolor, "bBackcolor");
            bBackcolor.Click += new EventHandler(bBackcolor_Click);
            bBackcolor.SelectedColorChanged += new EventHandler<ColorEventArgs>(bBackcolor_SelectedColorChanged);
            bForecolor.ImageSmall = Properties.Resources.text_color;
            bForecolor.RecentColors = new Color[0];
            resources.ApplyResources(bForecolor, "bForecolor");
            bForecolor.Click += new EventHandler(bForecolor_Click);
            bForecolor.SelectedColorChanged += new EventHandler<ColorEventArgs>(bForecolor_SelectedColorChanged);

            // Erase format cluster
            clusterEraseFormat.Items.AddRange(new KryptonRibbonGroupItem[] { bEraseFormat });
            bEraseFormat.ImageSmall = Properties.Resources.text_erase_format;
            resources.ApplyResources(bEraseFormat, "bEraseFormat");
            bEraseFormat.Click += new EventHandler(bEraseFormat_Click);

            // Alignment cluster
            clusterAlign.Items.AddRange(new KryptonRibbonGroupItem[] { bAlignLeft, bAlignCenter, bAlignRight, bAlignJustify });
            bAlignLeft.ButtonType = GroupButtonType.Check;
            bAlignLeft.ImageSmall = Properties.Resources.text_align_left;
            resources.ApplyResources(bAlignLeft, "bAlignLeft");
            bAlignLeft.Click += new EventHandler(bAlignLeft_Click);
            bAlignCenter.ButtonType = GroupButtonType.Check;
            bAlignCenter.ImageSmall = Properties.Resources.text_align_center;
            resources.ApplyResources(bAlignCenter, "bAlignCenter");
            bAlignCenter.Click += new EventHandler(bAlignCenter_Click);
            bAlignRight.ButtonType = GroupButtonType.Check;
            bAlignRight.ImageSmall = Properties.Resources.text_align_right;
            resources.ApplyResources(bAlignRight, "bAlignRight");
            bAlignRight.Click += new EventHandler(bAlignRight_Click);
            bAlignJustify.ButtonType = GroupButtonType.Check;
            bAlignJustify.ImageSmall = Properties.Resources.text_align_justify;
            resources.ApplyResources(bAlignJustify, "bAlignJustify");
            bAlignJustify.Click += new EventHandler(bAlignJustify_Click);

            // List cluster
            clusterList.Items.AddRange(new KryptonRibbonGroupItem[] { bList, bOrderedList });
            bList.ButtonType = GroupButtonType.Check;
            bList.ImageSmall = Properties.Resources.text_list_bullets;
            resources.ApplyResources(bList, "bList");
            bList.Click += new EventHandler(bList_Click);
            bOrderedList.ButtonType = GroupButtonType.Check;
            bOrderedList.ImageSmall = Properties.Resources.text_list_numbers;
            resources.ApplyResources(bOrderedList, "bOrderedList");
            bOrderedList.Click += new EventHandler(bOrderedList_Click);

            // Indent cluster
            clusterIndent.Items.AddRange(new KryptonRibbonGroupItem[] { bDecreaseIndent, bIncreaseIndent });
            bDecreaseIndent.ImageSmall = Properties.Resources.text_indent_remove;
            resources.ApplyResources(bDecreaseIndent, "bDecreaseIndent");
            bDecreaseIndent.Click += new EventHandler(bDecreaseIndent_Click);
            bIncreaseIndent.ImageSmall = Properties.Resources.text_indent;
            resources.ApplyResources(bIncreaseIndent, "bIncreaseIndent");
            bIncreaseIndent.Click += new EventHandler(bIncreaseIndent_Click);

            // Undo / redo cluster
            clusterUndoRedo.Items.AddRange(new KryptonRibbonGroupItem[] { bUndo, bRedo, bEditHtml });
            resources.ApplyResources(bUndo, "bUndo");
            bUndo.KryptonCommand = undoCommand;
            undoCommand.ImageSmall = Properties.Resources.edit_undo;
            resources.ApplyResources(undoCommand, "undoCommand");
            undoCommand.Execute += new EventHandler(undoCommand_Execute);
            resources.ApplyResources(bRedo, "bRedo");
            bRedo.KryptonCommand = redoCommand;
            redoCommand.ImageSmall = Properties.Resources.edit_redo;
            resources.ApplyResources(redoCommand, "redoCommand");
            redoCommand.Execute += new EventHandler(redoCommand_Execute);
            bEditHtml.ButtonType = GroupButtonType.Check;
            bEditHtml.ImageSmall = Properties.Resources.edit_html;
            resources.ApplyResources(bEditHtml, "bEditHtml");
            bEditHtml.Click += new EventHandler(bEditHtml_Click);

            // Edit group
            groupEdit.DialogBoxLauncher = false;
            groupEdit.Image = Properties.Resources.edit_find;
            groupEdit.Items.AddRange(new KryptonRibbonGroupContainer[] { tripleClipboard, linesSearch });
            resources.ApplyResources(groupEdit, "groupEdit");
            tripleClipboard.Items.AddRange(new KryptonRibbonGroupItem[] { bCopy, bCut, bPaste });
            tripleClipboard.MaximumSize = GroupItemSize.Medium;
            resources.ApplyResources(bCopy, "bCopy");
            bCopy.KryptonCommand = copyCommand;
            copyCommand.ImageSmall = Properties.Resources.edit_copy;
            resources.ApplyResources(copyCommand, "copyCommand");
            copyCommand.Execute += new EventHandler(copyCommand_Execute);
            resources.ApplyResources(bCut, "bCut");
            bCut.KryptonCommand = cutCommand;
            cutCommand.ImageSmall = Properties.Resources.edit_cut;
            resources.ApplyResources(cutCommand, "cutCommand");
            cutCommand.Execute += new EventHandler(cutCommand_Execute);
            bPaste.ButtonType = GroupButtonType.Split;
            resources.ApplyResources(bPaste, "bPaste");
            bPaste.KryptonCommand = pasteCommand;
            bPaste.KryptonContextMenu = menuPaste;
            pasteCommand.ImageSmall = Properties.Resources.edit_paste;
            resources.ApplyResources(pasteCommand, "pasteCommand");
            pasteCommand.Execute += new EventHandler(pasteCommand_Execute);

            // Paste menu
            menuPaste.Items.AddRange(new KryptonContextMenuItemBase[] { menuPasteHeading, menuPasteItems });
            resources.ApplyResources(menuPasteHeading, "menuPasteHeading");
            menuPasteItems.Items.AddRange(new KryptonContextMenuItemBase[] { bMenuPaste, bMenuPasteText, bMenuPasteIgnoreSizes });
            bMenuPaste.Image = Properties.Resources.edit_paste_normal;
            resources.ApplyResources(bMenuPaste, "bMenuPaste");
            bMenuPaste.Click += new EventHandler(pasteCommand_Execute);
            bMenuPasteText.Image = Properties.Resources.edit_paste_plain;
            resources.ApplyResources(bMenuPasteText, "bMenuPasteText");
            bMenuPasteText.Click += new EventHandler(bPasteAsText_Click);
            resources.ApplyResources(bMenuPasteIgnoreSizes, "bMenuPasteIgnoreSizes");
            bMenuPasteIgnoreSizes.Click += new EventHandler(bMenuPasteIgnoreSizes_Click);

            // Search
            linesSearch.Items.AddRange(new KryptonRibbonGroupItem[] { bSearch, clusterUndoRedo });
            linesSearch.MaximumSize = GroupItemSize.Medium;
            bSearch.ButtonType = GroupButtonType.Split;
            bSearch.ImageLarge = Properties.Resources.edit_find;
            bSearch.ImageSmall = Properties.Resources.edit_find;
            bSearch.KryptonContextMenu = menuSearch;
            resources.ApplyResources(bSearch, "bSearch");
            bSearch.Click += new EventHandler(ShowSearchControl);
            menuSearch.Items.AddRange(new KryptonContextMenuItemBase[] { menuSearchItems });
            menuSearchItems.Items.AddRange(new KryptonContextMenuItemBase[] { bMenuSearch, bMenuReplace });
            bMenuSearch.Image = Properties.Resources.edit_find_small;
            resources.ApplyResources(bMenuSearch, "bMenuSearch");
            bMenuSearch.Click += new EventHandler(ShowSearchControl);
            bMenuReplace.Image = Properties.Resources.edit_replace;
            resources.ApplyResources(bMenuReplace, "bMenuReplace");
            bMenuReplace.Click += new EventHandler(ShowReplaceControl);

            // Text tools
            tripleToolsText.Items.AddRange(new KryptonRibbonGroupItem[] { bWebSearch, bCompressText, bSpellChecker });
            bWebSearch.ButtonType = GroupButtonType.Check;
            bWebSearch.ImageLarge = Properties.Resources.tools_web_search;
            bWebSearch.ImageSmall = Properties.Resources.tools_web_search;
            resources.ApplyResources(bWebSearch, "bWebSearch");
            bWebSearch.ToolTipImage = Properties.Resources.tools_web_search;
            bWebSearch.PropertyChanged += new PropertyChangedEventHandler(bWebSearch_PropertyChanged);
            bCompressText.ImageLarge = Properties.Resources.tools_compress;
            bCompressText.ImageSmall = Properties.Resources.tools_compress;
            resources.ApplyResources(bCompressText, "bCompressText");
            bCompressText.ToolTipImage = Properties.Resources.tools_compress;
            bCompressText.Click += new EventHandler(bCompressText_Click);
            bSpellChecker.ButtonType = GroupButtonType.Check;
            bSpellChecker.ImageLarge = Properties.Resources.tools_spellcheck;
            bSpellChecker.ImageSmall = Properties.Resources.tools_spellcheck;
            resources.ApplyResources(bSpellChecker, "bSpellChecker");
            bSpellChecker.ToolTipImage = Properties.Resources.tools_spellcheck;
            bSpellChecker.Click += new EventHandler(bSpellChecker_Click);

            // Language tools
            tripleToolsLanguage.Items.AddRange(new KryptonRibbonGroupItem[] { bTranslator, bReplaceSynonyms, bSummarizer });
            bTranslator.ImageLarge = Properties.Resources.tools_translator;
            bTranslator.ImageSmall = Properties.Resources.tools_translator;
            resources.ApplyResources(bTranslator, "bTranslator");
            bTranslator.ToolTipImage = Properties.Resources.tools_translator;
            bTranslator.Click += new EventHandler(ShowTranslator);
            bReplaceSynonyms.ImageLarge = Properties.Resources.tools_synonym;
            bReplaceSynonyms.ImageSmall = Properties.Resources.tools_synonym;
            resources.ApplyResources(bReplaceSynonyms, "bReplaceSynonyms");
            bReplaceSynonyms.ToolTipImage = Properties.Resources.tools_synonym;
            bReplaceSynonyms.Click += new EventHandler(bReplaceSynonyms_Click);
            bSummarizer.ImageLarge = Properties.Resources.tools_summarizer;
            bSummarizer.ImageSmall = Properties.Resources.tools_summarizer;
            resources.ApplyResources(bSummarizer, "bSummarizer");
            bSummarizer.ToolTipImage = Properties.Resources.tools_summarizer;
            bSummarizer.Click += new EventHandler(bSummarizer_Click);

            // Font lines
            linesFont.Items.AddRange(new KryptonRibbonGroupItem[] { fontName, fontSize, clusterFontSize, clusterFontStyle, clusterFontColors, clusterEraseFormat, clusterTextCase });
            fontName.DisplayMember = "Name";
            fontName.DropDownWidth = 285;
            fontName.FormattingEnabled = false;
            resources.ApplyResources(fontName, "fontName");
            fontName.MaximumSize = new Size(160, 0);
            fontName.Text = "";
            fontName.HoverItem += new EventHandler<FontComboBoxHoverEventArgs>(PreviewFontFamily);
            fontName.DropDownClosed += new EventHandler(EndFontPreview);
            fontName.SelectedIndexChanged += new EventHandler(fontNameUpdated);
            fontName.TextUpdate += new EventHandler(fontNameUpdated);
            fontSize.DropDownWidth = 121;
            fontSize.FormattingEnabled = false;
            resources.ApplyResources(fontSize, "fontSize");
            fontSize.MaximumSize = new Size(60, 0);
            fontSize.MinimumSize = new Size(50, 0);
            fontSize.Text = "";
            fontSize.HoverItem += new EventHandler<ComboBoxHoverEventArgs>(PreviewFontSize);
            fontSize.DropDownClosed += new EventHandler(EndFontPreview);
            fontSize.SelectedIndexChanged += new EventHandler(fontSizeUpdated);
            fontSize.TextUpdate += new EventHandler(fontSizeUpdated);

            // Font size cluster
            clusterFontSize.Items.AddRange(new KryptonRibbonGroupItem[] { bEnlargeFont, bShrinkFont });
            bEnlargeFont.ImageSmall = Properties.Resources.text_enlarge;
            resources.ApplyResources(bEnlargeFont, "bEnlargeFont");
            bEnlargeFont.Click += new EventHandler(bEnlargeFont_Click);
            bShrinkFont.ImageSmall = Properties.Resources.text_shrink;
            resources.ApplyResources(bShrinkFont, "bShrinkFont");
            bShrinkFont.Click += new EventHandler(bShrinkFont_Click);

            // Text case
            clusterTextCase.Items.AddRange(new KryptonRibbonGroupItem[] { bTextCase });
            bTextCase.ButtonType = GroupButtonType.DropDown;
            bTextCase.ImageSmall = Properties.Resources.text_case;
            resources.ApplyResources(bTextCase, "bTextCase");
            bTextCase.KryptonContextMenu = menuTextCase;
            menuTextCase.Items.AddRange(new KryptonContextMenuItemBase[] { menuTextCaseHeading, menuTextCaseItems });
            resources.ApplyResources(menuTextCaseHeading, "menuTextCaseHeading");
            menuTextCaseItems.Items.AddRange(new KryptonContextMenuItemBase[] { menuTextCaseAllUpper, menuTextCaseAllLower, menuTextCaseAlternate });
            resources.ApplyResources(menuTextCaseAllUpper, "menuTextCaseAllUpper");
            menuTextCaseAllUpper.Click += new EventHandler(menuTextCaseAllUpper_Click);
            resources.ApplyResources(menuTextCaseAllLower, "menuTextCaseAllLower");
            menuTextCaseAllLower.Click += new EventHandler(menuTextCaseAllLower_Click);
            resources.ApplyResources(menuTextCaseAlternate, "menuTextCaseAlternate");
            menuTextCaseAlternate.Click += new EventHandler(menuTextCaseAlternate_Click);

            // Paragraph lines
            linesParagraph.Items.AddRange(new KryptonRibbonGroupItem[] { bTitle, clusterList, clusterAlign, clusterIndent });
            bTitle.ButtonType = GroupButtonType.Split;
            bTitle.ContextMenuStrip = menuHeading;
            resources.ApplyResources(bTitle, "bTitle");
            bTitle.ImageSmall = Properties.Resources.text_title;
            bTitle.Click += new EventHandler(bMenuHeading1_Click);

            // Heading menu
            resources.ApplyResources(menuHeading, "menuHeading");
            menuHeading.Items.AddRange(new ToolStripItem[] { bMenuHeading1, bMenuHeading2, bMenuHeading3, bMenuHeading4, bMenuHeadingParagraph });
            menuHeading.Name = "menuHeading";
            menuHeading.Closed += new ToolStripDropDownClosedEventHandler(EndPreview);
            bMenuHeading1.Image = Properties.Resources.text_heading_1;
            bMenuHeading1.Name = "bMenuHeading1";
            resources.ApplyResources(bMenuHeading1, "bMenuHeading1");
            bMenuHeading1.Click += new EventHandler(bMenuHeading1_Click);
            bMenuHeading1.MouseEnter += new EventHandler(PreviewHeading1);
            bMenuHeading2.Image = Properties.Resources.text_heading_2;
            bMenuHeading2.Name = "bMenuHeading2";
            resources.ApplyResources(bMenuHeading2, "bMenuHeading2");
            bMenuHeading2.Click += new EventHandler(bMenuHeading2_Click);
            bMenuHeading2.MouseEnter += new EventHandler(PreviewHeading2);
            bMenuHeading3.Image = Properties.Resources.text_heading_3;
            bMenuHeading3.Name = "bMenuHeading3";
            resources.ApplyResources(bMenuHeading3, "bMenuHeading3");
            bMenuHeading3.Click += new EventHandler(bMenuHeading3_Click);
            bMenuHeading3.MouseEnter += new EventHandler(PreviewHeading3);
            bMenuHeading4.Image = Properties.Resources.text_heading_4;
            bMenuHeading4.Name = "bMenuHeading4";
            resources.ApplyResources(bMenuHeading4, "bMenuHeading4");
            bMenuHeading4.Click += new EventHandler(bMenuHeading4_Click);
            bMenuHeading4.MouseEnter += new EventHandler(PreviewHeading4);
            bMenuHeadingParagraph.Image = Properties.Resources.text_erase_format;
            bMenuHeadingParagraph.Name = "bMenuHeadingParagraph";
            resources.ApplyResources(bMenuHeadingParagraph, "bMenuHeadingParagraph");
            bMenuHeadingParagraph.Click += new EventHandler(bMenuHeadingParagraph_Click);
            bMenuHeadingParagraph.MouseEnter += new EventHandler(PreviewParagraph);

            // Insert media
            tripleInsertMedia.Items.AddRange(new KryptonRibbonGroupItem[] { bInsertEquation, bInsertImage, bInsertKeyword });
            bInsertEquation.ImageLarge = Properties.Resources.insert_formula;
            bInsertEquation.ImageSmall = Properties.Resources.insert_formula;
            resources.ApplyResources(bInsertEquation, "bInsertEquation");
            bInsertEquation.Click += new EventHandler(ShowEquationEditor);
            bInsertImage.ImageLarge = Properties.Resources.insert_image;
            bInsertImage.ImageSmall = Properties.Resources.insert_image;
            resources.ApplyResources(bInsertImage, "bInsertImage");
            bInsertImage.Click += new EventHandler(InsertImage);
            bInsertKeyword.ImageLarge = Properties.Resources.insert_keyword;
            bInsertKeyword.ImageSmall = Properties.Resources.insert_keyword;
            resources.ApplyResources(bInsertKeyword, "bInsertKeyword");
            bInsertKeyword.Click += new EventHandler(InsertKeyword);

            // Insert inline elements
            tripleInsertInline.Items.AddRange(new KryptonRibbonGroupItem[] { bHorizontalLine, bDateAndTime, bInsertHyperlink });
            bHorizontalLine.ImageLarge = Properties.Resources.insert_horizontal_line;
            bHorizontalLine.ImageSmall = Properties.Resources.insert_horizontal_line;
            resources.ApplyResources(bHorizontalLine, "bHorizontalLine");
            bHorizontalLine.Click += new EventHandler(InsertHorizontalRule);
            bDateAndTime.ButtonType = GroupButtonType.DropDown;
            bDateAndTime.ImageLarge = Properties.Resources.insert_datetime;
            bDateAndTime.ImageSmall = Properties.Resources.insert_datetime;
            resources.ApplyResources(bDateAndTime, "bDateAndTime");
            bDateAndTime.KryptonContextMenu = dateTimeMenu;
            dateTimeMenu.Workspace = _documentWorkspace;

            // Document workspace
            _documentWorkspace.BackColor = Color.Transparent;
            resources.ApplyResources(_documentWorkspace, "_documentWorkspace");
            _documentWorkspace.Name = "_documentWorkspace";
            _documentWorkspace.ShowSideNavigator = true;
            _documentWorkspace.DocumentChanged += new EventHandler(documentWorkspace_DocumentChanged);
            _documentWorkspace.DocumentClosing += new DocumentClosingHandler(documentWorkspace_DocumentClosing);
            _documentWorkspace.SideChanging += new EventHandler(BeforeSideChange);
            _documentWorkspace.LoadExternalFile += new LoadExternalFileEventHandler(EditorLoadExternalFile);

            bInsertHyperlink.ImageLarge = Properties.Resources.insert_hyperlink;
            bInsertHyperlink.ImageSmall = Properties.Resources.insert_hyperlink;
            resources.ApplyResources(bInsertHyperlink, "bInsertHyperlink");
            bInsertHyperlink.Click += new EventHandler(InsertHyperlink);
            bAbbreviation.ImageLarge = Properties.Resources.insert_abbreviation;
            bAbbreviation.ImageSmall = Properties.Resources.insert_abbreviation;
            resources.ApplyResources(bAbbreviation, "bAbbreviation");
            bAbbreviation.Click += new EventHandler(InsertAbbreviation);
            bInsertTable.ImageLarge = Properties.Resources.insert_table;
            bInsertTable.ImageSmall = Properties.Resources.insert_table;
            resources.ApplyResources(bInsertTable, "bInsertTable");
            bInsertTable.Click += new EventHandler(InsertTable);

            // Document information: title and subject
            linesTitleSubject.Items.AddRange(new KryptonRibbonGroupItem[] { lblTitle, docTitle, lblSubject, docSubject });
            resources.ApplyResources(lblTitle, "lblTitle");
            resources.ApplyResources(docTitle, "docTitle");
            docTitle.MaximumSize = new Size(225, 0);
            docTitle.MinimumSize = new Size(132, 0);
            docTitle.Text = "";
            docTitle.TextChanged += new EventHandler(docTitle_TextChanged);
            resources.ApplyResources(lblSubject, "lblSubject");
            docSubject.DropDownStyle = ComboBoxStyle.DropDownList;
            docSubject.DropDownWidth = 121;
            docSubject.FormattingEnabled = false;
            resources.ApplyResources(docSubject, "docSubject");
            docSubject.MaximumSize = new Size(150, 0);
            docSubject.Text = "";
            docSubject.SelectedIndexChanged += new EventHandler(docSubject_SelectedIndexChanged);

            // Document information: course and language
            linesCourseLanguage.Items.AddRange(new KryptonRibbonGroupItem[] { lblCourse, docCourse, lblLanguage, docLanguage });
            resources.ApplyResources(lblCourse, "lblCourse");
            docCourse.DropDownStyle = ComboBoxStyle.DropDownList;
            docCourse.DropDownWidth = 121;
            docCourse.FormattingEnabled = false;
            resources.ApplyResources(docCourse, "docCourse");
            docCourse.MaximumSize = new Size(127, 0);
            docCourse.MinimumSize = new Size(127, 0);
            docCourse.Text = "";
            docCourse.SelectedIndexChanged += new EventHandler(docCourse_SelectedIndexChanged);
            resources.ApplyResources(lblLanguage, "lblLanguage");
            docLanguage.AllowButtonSpecToolTips = true;
            docLanguage.ButtonSpecs.AddRange(new ButtonSpecAny[] { bDetectLanguage });
            docLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            docLanguage.DropDownWidth = 121;
            docLanguage.FormattingEnabled = false;
            resources.ApplyResources(docLanguage, "docLanguage");
            docLanguage.Text = "";
            docLanguage.SelectedIndexChanged += new EventHandler(docLanguage_SelectedIndexChanged);
            bDetectLanguage.Image = Properties.Resources.tool_detect_language;
            resources.ApplyResources(bDetectLanguage, "bDetectLanguage");
            bDetectLanguage.UniqueName = "D84630AFD2784631DE815A706028A636";
            bDetectLanguage.Click += new EventHandler(bDetectLanguage_Click);

            // Document information: tags
            linesTags.Items.AddRange(new KryptonRibbonGroupItem[] { lblDocType, docTags });
            resources.ApplyResources(lblDocType, "lblDocType");
            docTags.AllowButtonSpecToolTips = true;
            docTags.ButtonSpecs.AddRange(new ButtonSpecAny[] { bGenerateKeywords });
            resources.ApplyResources(docTags, "docTags");
            docTags.MaximumSize = new Size(300, 0);
            docTags.MinimumSize = new Size(175, 0);
            docTags.Text = "";
            docTags.TextChanged += new EventHandler(docTags_TextChanged);
            bGenerateKeywords.Image = Properties.Resources.tools_summarizer_generate;
            resources.ApplyResources(bGenerateKeywords, "bGenerateKeywords");
            bGenerateKeywords.UniqueName = "7C57828504D0473BB4A90C9F6B809AC4";
            bGenerateKeywords.Click += new EventHandler(bGenerateKeywords_Click);

            // Preview
            triplePreview.Items.AddRange(new KryptonRibbonGroupItem[] { bShowPreview, bZoom, bSpacing });
            bShowPreview.ButtonType = GroupButtonType.Check;
            bShowPreview.ImageLarge = Properties.Resources.doc_preview;
            bShowPreview.ImageSmall = Properties.Resources.doc_preview;
            resources.ApplyResources(bShowPreview, "bShowPreview");
            bShowPreview.Click += new EventHandler(bShowPreview_Click);
            bZoom.ButtonType = GroupButtonType.DropDown;
            bZoom.ImageLarge = Properties.Resources.options_zoom;
            bZoom.ImageSmall = Properties.Resources.options_zoom;
            resources.ApplyResources(bZoom, "bZoom");
            bSpacing.ButtonType = GroupButtonType.DropDown;
            bSpacing.ImageLarge = Properties.Resources.options_spacing;
            bSpacing.ImageSmall = Properties.Resources.options_spacing;
            resources.ApplyResources(bSpacing, "bSpacing");

            // Print options
            triplePrintOptions.Items.AddRange(new KryptonRibbonGroupItem[] { cContourBox, cDoubleSide, cFixedSize });
            triplePrintOptions.MaximumSize = GroupItemSize.Small;
            resources.ApplyResources(cContourBox, "cContourBox");
            cContourBox.CheckedChanged += new EventHandler(cContourBox_CheckedChanged);
            resources.ApplyResources(cDoubleSide, "cDoubleSide");
            cDoubleSide.CheckedChanged += new EventHandler(cDoubleSide_CheckedChanged);
            resources.ApplyResources(cFixedSize, "cFixedSize");
            cFixedSize.CheckedChanged += new EventHandler(cFixedSize_CheckedChanged);

            // Document size
            tripleSize.Items.AddRange(new KryptonRibbonGroupItem[] { bSize });
            bSize.ButtonType = GroupButtonType.DropDown;
            bSize.ImageLarge = Properties.Resources.doc_size;
            bSize.ImageSmall = Properties.Resources.doc_size;
            resources.ApplyResources(bSize, "bSize");
            linesSize.Items.AddRange(new KryptonRibbonGroupItem[] { lblDocWidth, docWidth, lblDocHeight, docHeight, lblDocSizeUnit, docSizeUnit });
            resources.ApplyResources(lblDocWidth, "lblDocWidth");
            docWidth.DecimalPlaces = 1;
            resources.ApplyResources(docWidth, "docWidth");
            docWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            docWidth.MaximumSize = new Size(50, 0);
            docWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            docWidth.MinimumSize = new Size(20, 0);
            docWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
            docWidth.ValueChanged += new EventHandler(DocSizeChanged);
            resources.ApplyResources(lblDocHeight, "lblDocHeight");
            docHeight.DecimalPlaces = 1;
            resources.ApplyResources(docHeight, "docHeight");
            docHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            docHeight.MaximumSize = new Size(50, 0);
            docHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            docHeight.MinimumSize = new Size(20, 0);
            docHeight.Value = new decimal(new int[] { 1, 0, 0, 0 });
            docHeight.ValueChanged += new EventHandler(DocSizeChanged);
            resources.ApplyResources(lblDocSizeUnit, "lblDocSizeUnit");
            docSizeUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            docSizeUnit.DropDownWidth = 130;
            docSizeUnit.FormattingEnabled = false;
            resources.ApplyResources(docSizeUnit, "docSizeUnit");
            docSizeUnit.MinimumSize = new Size(130, 0);
            docSizeUnit.Text = "";
            docSizeUnit.SelectedIndexChanged += new EventHandler(DocumentSizeUnitChanged);

            // Presentation group
            groupPresentation.DialogBoxLauncher = false;
            groupPresentation.Image = Properties.Resources.doc_style;
            groupPresentation.Items.AddRange(new KryptonRibbonGroupContainer[] { triplePresentation });
            resources.ApplyResources(groupPresentation, "groupPresentation");
            triplePresentation.Items.AddRange(new KryptonRibbonGroupItem[] { bDocStyle, bDocBackground, bDocTemplate });
            bDocStyle.ButtonType = GroupButtonType.DropDown;
            bDocStyle.ImageLarge = Properties.Resources.doc_style;
            bDocStyle.ImageSmall = Properties.Resources.doc_style;
            resources.ApplyResources(bDocStyle, "bDocStyle");
            bDocBackground.ButtonType = GroupButtonType.DropDown;
            bDocBackground.ImageLarge = Properties.Resources.doc_background;
            bDocBackground.ImageSmall = Properties.Resources.doc_background;
            resources.ApplyResources(bDocBackground, "bDocBackground");
            bDocBackground.RecentColors = new Color[] { Color.Transparent };
            bDocBackground.SelectedRectLarge = new Rectangle(0, 0, 0, 0);
            bDocBackground.SelectedRectSmall = new Rectangle(0, 0, 0, 0);
            bDocBackground.SelectedColorChanged += new EventHandler<ColorEventArgs>(bDocBackground_SelectedColorChanged);
            bDocTemplate.ButtonType = GroupButtonType.DropDown;
            bDocTemplate.ImageLarge = Properties.Resources.doc_template;
            bDocTemplate.ImageSmall = Properties.Resources.doc_template;
            resources.ApplyResources(bDocTemplate, "bDocTemplate");

            // Help group
            groupGeneralHelp.DialogBoxLauncher = false;
            groupGeneralHelp.Items.AddRange(new KryptonRibbonGroupContainer[] { tripleHelp, tripleHelpPrint });
            resources.ApplyResources(groupGeneralHelp, "groupGeneralHelp");
            tripleHelp.Items.AddRange(new KryptonRibbonGroupItem[] { bAbout, bUserGuide, bHelpTricks });
            bAbout.ImageLarge = Properties.Resources.help_about;
            bAbout.ImageSmall = Properties.Resources.help_about;
            resources.ApplyResources(bAbout, "bAbout");
            bAbout.Click += new EventHandler(ShowAboutWindow);
            bUserGuide.ImageLarge = Properties.Resources.help_help;
            bUserGuide.ImageSmall = Properties.Resources.help_help;
            resources.ApplyResources(bUserGuide, "bUserGuide");
            bUserGuide.Click += new EventHandler(bUserGuide_Click);
            bHelpTricks.ImageLarge = Properties.Resources.help_tricks;
            bHelpTricks.ImageSmall = Properties.Resources.help_tricks;
            resources.ApplyResources(bHelpTricks, "bHelpTricks");
            bHelpTricks.Click += new EventHandler(bHelpTricks_Click);
            tripleHelpPrint.Items.AddRange(new KryptonRibbonGroupItem[] { bHelpPrint });
            bHelpPrint.ImageLarge = Properties.Resources.printer;
            bHelpPrint.ImageSmall = Properties.Resources.printer;
            resources.ApplyResources(bHelpPrint, "bHelpPrint");
            bHelpPrint.Click += new EventHandler(bHelpPrint_Click);

            // Version group
            groupVersion.DialogBoxLauncher = false;
            groupVersion.Items.AddRange(new KryptonRibbonGroupContainer[] { tripleVersion });
            resources.ApplyResources(groupVersion, "groupVersion");
            tripleVersion.Items.AddRange(new KryptonRibbonGroupItem[] { bCheckUpdate });
            bCheckUpdate.ImageLarge = Properties.Resources.help_update;
            bCheckUpdate.ImageSmall = Properties.Resources.help_update;
            resources.ApplyResources(bCheckUpdate, "bCheckUpdate");
            bCheckUpdate.Click += new EventHandler(CheckUpdate);

            // Contexts
            resources.ApplyResources(contextImage, "contextImage");
            contextImage.ContextName = "Image";
            resources.ApplyResources(contextTable, "contextTable");
            contextTable.ContextName = "Table";

            // Application menu buttons
            resources.ApplyResources(bAppOptions, "bAppOptions");
            bAppOptions.UniqueName = "BFB45E83E49A4A1FF5BBE46FAD790702";
            bAppOptions.Click += new EventHandler(ShowAppOptions);
            resources.ApplyResources(bExit, "bExit");
            bExit.UniqueName = "539C7436CEA04F769BBA7C353F069330";
            bExit.Click += new EventHandler(ExitApplication);

            // New
            bNew.Image = Properties.Resources.file_new;
            bNew.Items.AddRange(new KryptonContextMenuItemBase[] { menuNewItems });
            resources.ApplyResources(bNew, "bNew");
            bNew.SplitSubMenu = true;
            bNew.Click += new EventHandler(bNewDocument_Click);
            menuNewItems.ImageColumn = false;
            menuNewItems.Items.AddRange(new KryptonContextMenuItemBase[] { menuNewHeading, bNewDocument, bNewWebDocument });
            menuNewItems.StandardStyle = false;
            resources.ApplyResources(menuNewHeading, "menuNewHeading");
            resources.ApplyResources(bNewDocument, "bNewDocument");
            bNewDocument.Image = Properties.Resources.file_new;
            bNewDocument.Click += new EventHandler(bNewDocument_Click);
            resources.ApplyResources(bNewWebDocument, "bNewWebDocument");
            bNewWebDocument.Image = Properties.Resources.file_new_web;
            bNewWebDocument.Click += new EventHandler(bNewWebDocument_Click);

            // Load and save
            bLoad.Image = Properties.Resources.file_load;
            resources.ApplyResources(bLoad, "bLoad");
            bLoad.Click += new EventHandler(bLoad_Click);
            bSave.Image = Properties.Resources.file_save;
            resources.ApplyResources(bSave, "bSave");
            bSave.Click += new EventHandler(bSave_Click);
            bSaveAs.Image = Properties.Resources.file_save_as;
            bSaveAs.Items.AddRange(new KryptonContextMenuItemBase[] { menuSaveAsItems });
            bSaveAs.SplitSubMenu = true;
            resources.ApplyResources(bSaveAs, "bSaveAs");
            bSaveAs.Click += new EventHandler(bSaveCht_Click);
            menuSaveAsItems.ImageColumn = false;
            menuSaveAsItems.Items.AddRange(new KryptonContextMenuItemBase[] { menuSaveAsHeader, bSaveCht, bSaveWord, bSavePdf, bSaveHtml, bSaveHtmlZoom });
            menuSaveAsItems.StandardStyle = false;
            resources.ApplyResources(menuSaveAsHeader, "menuSaveAsHeader");
            resources.ApplyResources(bSaveCht, "bSaveCht");
            bSaveCht.Image = Properties.Resources.file_format_cht;
            bSaveCht.Click += new EventHandler(bSaveCht_Click);
            resources.ApplyResources(bSaveWord, "bSaveWord");
            bSaveWord.Image = Properties.Resources.file_format_word;
            bSaveWord.Click += new EventHandler(bSaveWord_Click);
            resources.ApplyResources(bSavePdf, "bSavePdf");
            bSavePdf.Image = Properties.Resources.file_format_pdf;
            bSavePdf.Click += new EventHandler(bSavePdf_Click);
            resources.ApplyResources(bSaveHtml, "bSaveHtml");
            bSaveHtml.Image = Properties.Resources.file_format_html;
            bSaveHtml.Click += new EventHandler(bSaveHtml_Click);
            resources.ApplyResources(bSaveHtmlZoom, "bSaveHtmlZoom");
            bSaveHtmlZoom.Image = Properties.Resources.file_format_html;
            bSaveHtmlZoom.Click += new EventHandler(bSaveHtmlZoom_Click);

            // Upload and properties
            bUploadDocument.Image = Properties.Resources.file_upload;
            resources.ApplyResources(bUploadDocument, "bUploadDocument");
            bUploadDocument.Click += new EventHandler(bUploadDocument_Click);
            bDocProperties.Image = Properties.Resources.doc_properties;
            resources.ApplyResources(bDocProperties, "bDocProperties");
            bDocProperties.Click += new EventHandler(ShowDocumentInfo);

            // Print
            bPrint.Image = Properties.Resources.file_print;
            bPrint.Items.AddRange(new KryptonContextMenuItemBase[] { menuPrintItems });
            resources.ApplyResources(bPrint, "bPrint");
            bPrint.SplitSubMenu = true;
            bPrint.Click += new EventHandler(Print);
            menuPrintItems.ImageColumn = false;
            menuPrintItems.Items.AddRange(new KryptonContextMenuItemBase[] { menuPrintHeader, bMenuPrint, bPrintQuick, bPrintPreview, bConfigurePage });
            menuPrintItems.StandardStyle = false;
            resources.ApplyResources(menuPrintHeader, "menPrintHeader");
            resources.ApplyResources(bMenuPrint, "bMenuPrint");
            bMenuPrint.Image = Properties.Resources.file_print;
            bMenuPrint.Click += new EventHandler(Print);
            resources.ApplyResources(bPrintQuick, "bPrintQuick");
            bPrintQuick.Image = Properties.Resources.file_print_quick;
            bPrintQuick.Click += new EventHandler(PrintQuick);
            resources.ApplyResources(bPrintPreview, "bPrintPreview");
            bPrintPreview.Image = Properties.Resources.file_print_preview;
            bPrintPreview.Click += new EventHandler(PrintPreview);
            resources.ApplyResources(bConfigurePage, "bConfigurePage");
            bConfigurePage.Image = Properties.Resources.file_page_settings;
            bConfigurePage.Click += new EventHandler(ConfigurePage);

            // Quick access toolbar
            bQATSave.Image = Properties.Resources.qat_save;
            resources.ApplyResources(bQATSave, "bQATSave");
            bQATSave.Click += new EventHandler(bSave_Click);
            bQATPrint.Image = Properties.Resources.qat_print;
            resources.ApplyResources(bQATPrint, "bQATPrint");
            bQATPrint.Click += new EventHandler(Print);

            // Design group
            groupDesign.DialogBoxLauncher = false;
            groupDesign.Image = Properties.Resources.options_layout;
            groupDesign.Items.AddRange(new KryptonRibbonGroupContainer[] { tripleDesign, tripleLayout });
            resources.ApplyResources(groupDesign, "groupDesign");
            tripleDesign.Items.AddRange(new KryptonRibbonGroupItem[] { bLanguage, bWindowColors });
            bLanguage.ButtonType = GroupButtonType.DropDown;
            bLanguage.ImageLarge = Properties.Resources.options_language;
            bLanguage.ImageSmall = Properties.Resources.options_language;
            resources.ApplyResources(bLanguage, "bLanguage");
            bWindowColors.ButtonType = GroupButtonType.DropDown;
            bWindowColors.ImageLarge = Properties.Resources.options_colors;
            bWindowColors.ImageSmall = Properties.Resources.options_colors;
            resources.ApplyResources(bWindowColors, "bWindowColors");
            tripleLayout.Items.AddRange(new KryptonRibbonGroupItem[] { bLayout, bDesktopLayout });
            bLayout.ButtonType = GroupButtonType.DropDown;
            bLayout.ImageLarge = Properties.Resources.options_layout;
            bLayout.ImageSmall = Properties.Resources.options_layout;
            resources.ApplyResources(bLayout, "bLayout");
            bDesktopLayout.ButtonType = GroupButtonType.DropDown;
            bDesktopLayout.ImageLarge = Properties.Resources.options_desktop_layout;
            bDesktopLayout.ImageSmall = Properties.Resources.options_desktop_layout;
            resources.ApplyResources(bDesktopLayout, "bDesktopLayout");

            resources.ApplyResources(bQATUndo, "bQATUndo");
            bQATUndo.KryptonCommand = undoCommand;
            resources.ApplyResources(bQATRedo, "bQATRedo");
            bQATRedo.KryptonCommand = redoCommand;

            // Insert objects
            tripleInsertObjects.Items.AddRange(new KryptonRibbonGroupItem[] { bInsertTable, bInsertChart });
            bInsertChart.ImageLarge = Properties.Resources.insert_chart;
            bInsertChart.ImageSmall = Properties.Resources.insert_chart;
            resources.ApplyResources(bInsertChart, "bInsertChart");
            bInsertChart.ToolTipImage = Properties.Resources.insert_chart;
            bInsertChart.Click += new EventHandler(InsertChart);
            resources.ApplyResources(contextAbbreviation, "contextAbbreviation");
            contextAbbreviation.ContextName = "Abbreviation";
            resources.ApplyResources(contextHyperlink, "contextHyperlink");
            contextHyperlink.ContextName = "Hyperlink";
            bCleanHtml.Image = Properties.Resources.file_clean_html;
            resources.ApplyResources(bCleanHtml, "bCleanHtml");
            bCleanHtml.Click += new EventHandler(CleanHtmlClick);
            tripleInsertQuote.Items.AddRange(new KryptonRibbonGroupItem[] { bInsertQuote, bAbbreviation });
            bInsertQuote.ImageLarge = Properties.Resources.insert_quote;
            bInsertQuote.ImageSmall = Properties.Resources.insert_quote;
            resources.ApplyResources(bInsertQuote, "bInsertQuote");
            bInsertQuote.Click += new EventHandler(InsertQuote);
            tripleWolfram.Items.AddRange(new KryptonRibbonGroupItem[] { bWolfram });
            bWolfram.ImageLarge = Properties.Resources.tools_wolfram;
            bWolfram.ImageSmall = Properties.Resources.tools_wolfram;
            resources.ApplyResources(bWolfram, "bWolfram");
            bWolfram.ToolTipImage = Properties.Resources.tools_wolfram;
            bWolfram.Click += new EventHandler(bWolfram_Click);

            // Insert elements group
            groupInsertElements.DialogBoxLauncher = false;
            groupInsertElements.Image = Properties.Resources.insert_image;
            groupInsertElements.Items.AddRange(new KryptonRibbonGroupContainer[] { tripleInsertMedia, tripleInsertObjects, tripleInsertInline, tripleInsertQuote });
            resources.ApplyResources(groupInsertElements, "groupInsertElements");

            // Symbols group
            groupSymbols.DialogBoxLauncher = false;
            groupSymbols.Items.AddRange(new KryptonRibbonGroupContainer[] { symbolGallery });
            resources.ApplyResources(groupSymbols, "groupSymbols");
            symbolGallery.DropButtonItemWidth = 12;
            symbolGallery.DropDownVisible = false;
            symbolGallery.ImageList = null;
            resources.ApplyResources(symbolGallery, "symbolGallery");
            symbolGallery.TooltipTimerDelay = 500;
            symbolGallery.SymbolSelected += new SymbolSelectedHandler(InsertSymbol);

            // Tools group
            groupTools.DialogBoxLauncher = false;
            groupTools.Image = Properties.Resources.tools_compress;
            groupTools.Items.AddRange(new KryptonRibbonGroupContainer[] { tripleToolsText, tripleToolsLanguage, tripleWolfram });
            resources.ApplyResources(groupTools, "groupTools");

            bQATHide.Image = Properties.Resources.qat_hide;
            resources.ApplyResources(bQATHide, "bQATHide");
            bQATHide.UniqueName = "09AAAD54ADD4443CFC9D0F6CAE9A8024";
            bQATHide.Click += new EventHandler(bQATHide_Click);

            // Printing group
            groupPrinting.DialogBoxLauncher = false;
            groupPrinting.Image = Properties.Resources.printer;
            groupPrinting.Items.AddRange(new KryptonRibbonGroupContainer[] { triplePreview, triplePrintOptions });
            resources.ApplyResources(groupPrinting, "groupPrinting");

            // Size group
            groupSize.DialogBoxLauncher = false;
            groupSize.Image = Properties.Resources.doc_size;
            groupSize.Items.AddRange(new KryptonRibbonGroupContainer[] { linesSize, tripleSize });
            resources.ApplyResources(groupSize, "groupSize");

            // Ribbon
            kryptonRibbon.AllowButtonSpecToolTips = true;
            kryptonRibbon.ButtonSpecs.AddRange(new ButtonSpecAny[] { bQATHide });
            kryptonRibbon.InDesignHelperMode = false;
            kryptonRibbon.Name = "kryptonRibbon";
            kryptonRibbon.QATButtons.AddRange(new Component[] { bQATSave, bQATPrint, bQATUndo, bQATRedo });
            kryptonRibbon.RibbonAppButton.AppButtonImage = Properties.Resources.app_button;
            kryptonRibbon.RibbonAppButton.AppButtonMenuItems.AddRange(new KryptonContextMenuItemBase[] { bNew, bLoad, bSave, bSaveAs, separatorAppMenu1, bDocProperties, bUploadDocument, bCleanHtml, separatorAppMenu2, bPrint });
            kryptonRibbon.RibbonAppButton.AppButtonMinRecentSize = new Size(350, 250);
            kryptonRibbon.RibbonAppButton.AppButtonSpecs.AddRange(new ButtonSpecAppMenu[] { bAppOptions, bExit });
            kryptonRibbon.RibbonAppButton.AppButtonText = resources.GetString("kryptonRibbon.RibbonAppButton.AppButtonText");
            kryptonRibbon.RibbonContexts.AddRange(new KryptonRibbonContext[] { contextImage, contextTable, contextAbbreviation, contextHyperlink });
            kryptonRibbon.RibbonStrings.AppButtonKeyTip = resources.GetString("kryptonRibbon.RibbonStrings.AppButtonKeyTip");
            kryptonRibbon.RibbonStrings.CustomizeQuickAccessToolbar = resources.GetString("kryptonRibbon.RibbonStrings.CustomizeQuickAccessToolbar");
            kryptonRibbon.RibbonStrings.Minimize = resources.GetString("kryptonRibbon.RibbonStrings.Minimize");
            kryptonRibbon.RibbonStrings.MoreColors = resources.GetString("kryptonRibbon.RibbonStrings.MoreColors");
            kryptonRibbon.RibbonStrings.NoColor = resources.GetString("kryptonRibbon.RibbonStrings.NoColor");
            kryptonRibbon.RibbonStrings.RecentColors = resources.GetString("kryptonRibbon.RibbonStrings.RecentColors");
            kryptonRibbon.RibbonStrings.RecentDocuments = resources.GetString("kryptonRibbon.RibbonStrings.RecentDocuments");
            kryptonRibbon.RibbonStrings.ShowAboveRibbon = resources.GetString("kryptonRibbon.RibbonStrings.ShowAboveRibbon");
            kryptonRibbon.RibbonStrings.ShowBelowRibbon = resources.GetString("kryptonRibbon.RibbonStrings.ShowBelowRibbon");
            kryptonRibbon.RibbonStrings.ShowQATAboveRibbon = resources.GetString("kryptonRibbon.RibbonStrings.ShowQATAboveRibbon");
            kryptonRibbon.RibbonStrings.ShowQATBelowRibbon = resources.GetString("kryptonRibbon.RibbonStrings.ShowQATBelowRibbon");
            kryptonRibbon.RibbonStrings.StandardColors = resources.GetString("kryptonRibbon.RibbonStrings.StandardColors");
            kryptonRibbon.RibbonStrings.ThemeColors = resources.GetString("kryptonRibbon.RibbonStrings.ThemeColors");
            kryptonRibbon.RibbonTabs.AddRange(new KryptonRibbonTab[] { tabGeneral, tabInsert, tabOptions, tabInformation, tabHelp });
            kryptonRibbon.SelectedContext = null;
            kryptonRibbon.SelectedTab = tabGeneral;
            resources.ApplyResources(kryptonRibbon, "kryptonRibbon");
            kryptonRibbon.SelectedTabChanged += new EventHandler(kryptonRibbon_SelectedTabChanged);
            kryptonRibbon.AppButtonMenuOpening += new CancelEventHandler(AppButtonMenuOpening);

            // General tab
            tabGeneral.Groups.AddRange(new KryptonRibbonGroup[] { groupFont, groupParagraph, groupEdit, groupTools });
            resources.ApplyResources(tabGeneral, "tabGeneral");
            groupFont.Image = Properties.Resources.text_color;
            groupFont.Items.AddRange(new KryptonRibbonGroupContainer[] { linesFont });
            resources.ApplyResources(groupFont, "groupFont");
            groupFont.DialogBoxLauncherClick += new EventHandler(ShowFontDialog);
            groupParagraph.DialogBoxLauncher = false;
            groupParagraph.Image = Properties.Resources.text_align_center;
            groupParagraph.Items.AddRange(new KryptonRibbonGroupContainer[] { linesParagraph });
            resources.ApplyResources(groupParagraph, "groupParagraph");

            // Insert tab
            tabInsert.Groups.AddRange(new KryptonRibbonGroup[] { groupInsertElements, groupSymbols });
            resources.ApplyResources(tabInsert, "tabInsert");

            // Options tab
            tabOptions.Groups.AddRange(new KryptonRibbonGroup[] { groupDesign, groupPrinting, groupSize, groupPresentation });
            resources.ApplyResources(tabOptions, "tabOptions");

            // Information tab
            tabInformation.Groups.AddRange(new KryptonRibbonGroup[] { groupInfo });
            resources.ApplyResources(tabInformation, "tabInformation");
            groupInfo.Image = Properties.Resources.doc_properties;
            groupInfo.Items.AddRange(new KryptonRibbonGroupContainer[] { linesTitleSubject, separatorInfo1, linesCourseLanguage, separatorInfo2, linesTags });
            resources.ApplyResources(groupInfo, "groupInfo");
            groupInfo.DialogBoxLauncherClick += new EventHandler(ShowDocumentInfo);

            // Help tab
            tabHelp.Groups.AddRange(new KryptonRibbonGroup[] { groupGeneralHelp, groupVersion });
            resources.ApplyResources(tabHelp, "tabHelp");

            // Client panel
            kryptonClientPanel.BaseColor = Color.FromArgb(187, 206, 230);
            kryptonClientPanel.Controls.Add(_documentWorkspace);
            resources.ApplyResources(kryptonClientPanel, "kryptonClientPanel");
            kryptonClientPanel.Name = "kryptonClientPanel";

            // Docking manager
            kryptonDockingManager.DefaultCloseRequest = DockingCloseRequest.RemovePageAndDispose;
            kryptonDockingManager.Strings.TextAutoHide = resources.GetString("kryptonDockingManager.Strings.TextAutoHide");
            kryptonDockingManager.Strings.TextClose = resources.GetString("kryptonDockingManager.Strings.TextClose");
            kryptonDockingManager.Strings.TextCloseAllButThis = resources.GetString("kryptonDockingManager.Strings.TextCloseAllButThis");
            kryptonDockingManager.Strings.TextDock = resources.GetString("kryptonDockingManager.Strings.TextDock");
            kryptonDockingManager.Strings.TextFloat = resources.GetString("kryptonDockingManager.Strings.TextFloat");
            kryptonDockingManager.Strings.TextHide = resources.GetString("kryptonDockingManager.Strings.TextHide");
            kryptonDockingManager.Strings.TextTabbedDocument = resources.GetString("kryptonDockingManager.Strings.TextTabbedDocument");
            kryptonDockingManager.Strings.TextWindowLocation = resources.GetString("kryptonDockingManager.Strings.TextWindowLocation");
            kryptonDockingManager.PageCloseRequest += new EventHandler<CloseRequestEventArgs>(DockControlClosed);
            kryptonDockingManager.FloatingWindowAdding += new EventHandler<FloatingWindowEventArgs>(FloatingWindowAdding);

            // Status strip
            mainStatusStrip.ExtraText = "";
            mainStatusStrip.ExtraTextLink = "";
            resources.ApplyResources(mainStatusStrip, "mainStatusStrip");
            mainStatusStrip.Name = "mainStatusStrip";
            mainStatusStrip.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            mainStatusStrip.StatusText = "Estado";

            // Main
            AllowDrop = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(kryptonClientPanel);
            Controls.Add(mainStatusStrip);
            Controls.Add(kryptonRibbon);
            CustomCaptionArea = new Rectangle(443, 0, 482, 26);
            Name = "Main";
            WindowState = FormWindowState.Maximized;
            FormClosing += new FormClosingEventHandler(Main_FormClosing);
            FormClosed += new FormClosedEventHandler(Main_FormClosed);
            Shown += new EventHandler(FormShown);
            DragDrop += new DragEventHandler(Main_DragDrop);
            DragEnter += new DragEventHandler(Main_DragEnter);
            DragLeave += new EventHandler(Main_DragLeave);
            menuHeading.ResumeLayout(false);
            ((ISupportInitialize)kryptonRibbon).EndInit();
            kryptonClientPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
