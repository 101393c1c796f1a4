/*
 * Edits one HtmlImage from a contextual ribbon tab: its size, alternative text, position, border,
 * rotation and file, plus equation editing when the image qualifies. Setting Object stores the
 * image in _image. UpdateControls copies the image's state into the controls. The change handlers
 * write control values back to the image. _disableUpdates is set during UpdateControls so that the
 * change events raised by its own assignments are not written back to the image. Rotation saves
 * the rotated bitmap as a new PNG in the temp folder and points the image URL at it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Chuletas.UI
{
    internal class ImageDesigner : ContextualDesigner
    {
        /// <summary>
        /// True only while UpdateControls is filling the controls; every change handler checks it
        /// so programmatic assignments are not echoed back into the image or its URL.
        /// </summary>
        private bool _disableUpdates;
        /// <summary>
        /// Typed copy of Object, assigned in the setter; all handlers read and write the image
        /// through it, so it must be set before any control event arrives.
        /// </summary>
        private HtmlImage _image;
        private DocumentWorkspace _workspace;

        public ImageDesigner(DocumentWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;

            // Both position galleries share one list: index 0 is inline, 1 is float left, 2 is
            // float right. InitializeComponent limits the inline gallery to image 0 and the float
            // gallery to 1..2, so gallery SelectedIndex values match these list indexes.
            var imageList = new ImageList
                                {
                                    ImageSize = new Size(48, 48),
                                    ColorDepth = ColorDepth.Depth32Bit
                                };
            imageList.Images.Add(Properties.Resources.image_position_inline);
            imageList.Images.Add(Properties.Resources.image_position_left);
            imageList.Images.Add(Properties.Resources.image_position_right);
            imagePositionInlineGallery.ImageList = imageList;
            imagePositionFloatGallery.ImageList = imageList;

            // The boxed enum values themselves become the combo items, so SelectedItem can be cast
            // straight back to BorderType and _image.Border.Type can be selected directly.
            Array borderTypeValues = Enum.GetValues(typeof (BorderType));
            var borderTypes = new object[borderTypeValues.Length];
            borderTypeValues.CopyTo(borderTypes, 0);
            borderType.Items.AddRange(borderTypes);
        }

        public override HtmlObject Object
        {
            get { return base.Object; }
            set
            {
                // The cast throws for any object that is not an HtmlImage; _image is set before
                // the base setter runs so it is already in place for anything that setter
                // triggers.
                _image = (HtmlImage) value;
                base.Object = value;
            }
        }

        protected override void UpdateControls()
        {
            // The flag is cleared in finally so the handlers come back on even if reading the
            // image throws.
            _disableUpdates = true;
            try
            {
                imageHeight.Value = _image.Size.Height;
                imageWidth.Value = _image.Size.Width;
                alternativeText.Text = _image.AlternativeText;

                SelectImagePosition();

                // For an http URL File.Exists is false, so rotate and save stay disabled. Open is
                // allowed for local files outside the temp folder, or for any URL starting with
                // "http".
                bool fileExists = File.Exists(_image.Url);
                bRotate.Enabled = fileExists;
                bSaveImage.Enabled = fileExists;
                bOpen.Enabled = (fileExists && Path.GetDirectoryName(_image.Url) != TempFolder.TempPath)
                                || (_image.Url.StartsWith("http"));

                groupEquation.Visible = EquationEditor.IsEditableEquation(_workspace.CurrentDocument, _image);

                bBorderColor.SelectedColor = _image.Border.Color;
                borderSize.Value = (int) _image.Border.Size;
                borderType.SelectedItem = _image.Border.Type;
            }
            finally
            {
                _disableUpdates = false;
            }
        }

        /// <summary>
        /// Exactly one gallery ends up with a selection and the other gets -1; any other Position
        /// value throws. Clearing the other gallery raises its SelectedIndexChanged, but the
        /// handlers ignore indexes below zero.
        /// </summary>
        private void SelectImagePosition()
        {
            switch (_image.Position)
            {
                case ImagePosition.Inline:
                    imagePositionInlineGallery.SelectedIndex = 0;
                    imagePositionFloatGallery.SelectedIndex = -1;
                    break;

                case ImagePosition.FloatLeft:
                    imagePositionInlineGallery.SelectedIndex = -1;
                    imagePositionFloatGallery.SelectedIndex = 1;
                    break;

                case ImagePosition.FloatRight:
                    imagePositionInlineGallery.SelectedIndex = -1;
                    imagePositionFloatGallery.SelectedIndex = 2;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void bSaveImage_Click(object sender, EventArgs e)
        {
            // A null codec means the dialog was cancelled; the Image taken from _image.Image is
            // disposed once it is saved.
            ImageCodecInfo imageFormat = FileDialogHelper.ShowSaveImage(saveImageDialog);
            if (imageFormat != null)
            {
                using (Image image = _image.Image) image.Save(saveImageDialog.FileName, imageFormat, null);
            }
        }

        private void bRestore_Click(object sender, EventArgs e)
        {
            _image.Restore();
            // The controls are refreshed so they show the values restored by Restore.
            UpdateControls();
        }

        private void bReplaceImage_Click(object sender, EventArgs e)
        {
            openImageDialog.Filter = FileDialogHelper.GetImageFilter();
            if (openImageDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the URL changes; size, text and border stay as they were, and the controls
                // are refreshed afterwards.
                _image.Url = openImageDialog.FileName;
                UpdateControls();
            }
        }

        private void alternativeText_TextChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates)
                _image.AlternativeText = alternativeText.Text;
        }

        private void imagePositionInlineGallery_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates && imagePositionInlineGallery.SelectedIndex >= 0)
            {
                _image.Position = ImagePosition.Inline;
                SelectImagePosition();
            }
        }

        private void imagePositionFloatGallery_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates && imagePositionFloatGallery.SelectedIndex >= 0)
            {
                // Float index 1 maps to FloatLeft; any other non-negative index (2) maps to
                // FloatRight.
                _image.Position = imagePositionFloatGallery.SelectedIndex == 1
                                      ? ImagePosition.FloatLeft
                                      : ImagePosition.FloatRight;
                SelectImagePosition();
            }
        }

        private void rotate90r_Click(object sender, EventArgs e)
        {
            Rotate(RotateFlipType.Rotate90FlipNone);
        }

        private void rotate90l_Click(object sender, EventArgs e)
        {
            // A 90° turn to the left is expressed as a 270° clockwise rotation.
            Rotate(RotateFlipType.Rotate270FlipNone);
        }

        private void rotateVerticalFlip_Click(object sender, EventArgs e)
        {
            // Rotating 180° and flipping on X is the same as flipping vertically.
            Rotate(RotateFlipType.Rotate180FlipX);
        }

        private void rotateHorizontalFlip_Click(object sender, EventArgs e)
        {
            Rotate(RotateFlipType.RotateNoneFlipX);
        }

        private void ImageSizeChanged(object sender, EventArgs e)
        {
            if (!_disableUpdates)
            {
                // For URLs carrying a "&chs=" parameter, the parameter value is rewritten to
                // WIDTHxHEIGHT, so the address also requests the new size. Example:
                // "...&chs=100x50" with width 200 and height 80 becomes "...&chs=200x80". Each
                // spinner fires this handler separately, and each call writes both dimensions.
                if (_image.Url.Contains("&chs="))
                {
                    _image.Url = Regex.Replace(_image.Url,
                                               "&chs=(\\w+)",
                                               String.Format("&chs={0}x{1}", imageWidth.Value, imageHeight.Value));
                }
                _image.Size = new Size((int) imageWidth.Value, (int) imageHeight.Value);
            }
        }

        private void Rotate(RotateFlipType type)
        {
            // The bitmap is rotated in memory, saved as a PNG under a new temp path, and the URL
            // is moved there. Size takes the rotated dimensions, so a 90° turn of a 300x200 image
            // gives 200x300. UpdateControls runs after the image is disposed.
            using (var image = _image.Image)
            {
                image.RotateFlip(type);
                string newName = TempFolder.GetEmptyPath("Image", "png");
                image.Save(newName, ImageFormat.Png);
                _image.Url = newName;
                _image.Size = image.Size;
            }
            UpdateControls();
        }

        private void bAutomaticaSize_Click(object sender, EventArgs e)
        {
            // Sets the size to Size.Empty (0 by 0) and refreshes the spinners to match.
            _image.Size = Size.Empty;
            UpdateControls();
        }

        private void bDelete_Click(object sender, EventArgs e)
        {
            _image.Delete();
        }

        private void bOpen_Click(object sender, EventArgs e)
        {
            // For a local file, the containing folder is opened through Process.Start; otherwise
            // the URL is handed to the web browser.
            if (File.Exists(_image.Url))
            {
                Process.Start(Path.GetDirectoryName(_image.Url));
            }
            else
            {
                ShellUtils.OpenWebBrowser(_image.Url);
            }
        }

        private void bEditEquation_Click(object sender, EventArgs e)
        {
            using (var editor = new EquationEditor(_workspace.CurrentDocument, _image))
            {
                // The editor is shown modally, owned by the form that hosts the ribbon, and
                // disposed when it closes.
                editor.Owner = Tab.Ribbon.FindForm();
                editor.ShowDialog();
            }
        }

        private void borderSize_ValueChanged(object sender, EventArgs e)
        {
            // The decimal spinner value is truncated to int before it is stored as the border
            // size.
            if (!_disableUpdates)
                _image.Border.Size = (int) borderSize.Value;
        }

        private void bBorderColor_SelectedColorChanged(object sender, ComponentFactory.Krypton.Toolkit.ColorEventArgs e)
        {
            if (!_disableUpdates)
                _image.Border.Color = bBorderColor.SelectedColor;
        }

        private void borderType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 (no selection) is ignored so the cast of SelectedItem is never
            // attempted on null.
            if (!_disableUpdates && borderType.SelectedIndex >= 0)
                _image.Border.Type = (BorderType) borderType.SelectedItem;
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the five ribbon groups (organize, size, info, border, equation) and wires the
        /// handlers above; the spinners cap width and height at 10000.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageDesigner));
            this.imagePositionInlineGallery = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuImageSelect();
            this.imagePositionFloatGallery = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuImageSelect();
            this.bRotate = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.bSaveImage = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.bRestore = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.bOpen = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.imageHeight = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupNumericUpDown();
            this.imageWidth = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupNumericUpDown();
            this.alternativeText = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox();
            this.borderSize = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupNumericUpDown();
            this.borderType = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupComboBox();
            this.bBorderColor = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupColorButton();
            this.saveImageDialog = new SaveFileDialog();
            this.openImageDialog = new OpenFileDialog();
            this.groupEquation = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup kryptonRibbonGroup1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButtonEx kryptonRibbonGroupButtonEx1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButtonEx();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenu kryptonContextMenu2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading kryptonContextMenuHeading1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading kryptonContextMenuHeading2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton kryptonRibbonGroupButton1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenu kryptonContextMenu3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading kryptonContextMenuHeading3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem4 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple3 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton kryptonRibbonGroupButton2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupImageSize = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines4 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel kryptonRibbonGroupLabel1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel kryptonRibbonGroupLabel3 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple6 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton kryptonRibbonGroupButton11 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupInfo = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines12 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel kryptonRibbonGroupLabel21 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupBorder = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines13 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel kryptonRibbonGroupLabel22 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel kryptonRibbonGroupLabel23 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple11 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton kryptonRibbonGroupButton15 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            this.SuspendLayout();
            // 
            // contextualTab
            // 
            this.contextualTab.Groups.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup[] {
            kryptonRibbonGroup1,
            groupImageSize,
            groupInfo,
            groupBorder,
            this.groupEquation});
            resources.ApplyResources(this.contextualTab, "contextualTab");
            // 
            // ribbon
            // 
            this.ribbon.InDesignHelperMode = false;
            this.ribbon.RibbonAppButton.AppButtonVisible = false;
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // kryptonRibbonGroup1
            // 
            kryptonRibbonGroup1.DialogBoxLauncher = false;
            kryptonRibbonGroup1.Image = global::Chuletas.Properties.Resources.image_position;
            kryptonRibbonGroup1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            kryptonRibbonGroupTriple2,
            kryptonRibbonGroupLines2,
            kryptonRibbonGroupTriple3});
            resources.ApplyResources(kryptonRibbonGroup1, "groupImageOrganize");
            // 
            // kryptonRibbonGroupTriple2
            // 
            kryptonRibbonGroupTriple2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupButtonEx1,
            kryptonRibbonGroupButton1,
            this.bRotate});
            // 
            // kryptonRibbonGroupButtonEx1
            // 
            kryptonRibbonGroupButtonEx1.ButtonType = ComponentFactory.Krypton.Ribbon.GroupButtonType.DropDown;
            kryptonRibbonGroupButtonEx1.ImageLarge = global::Chuletas.Properties.Resources.image_position;
            kryptonRibbonGroupButtonEx1.ImageSmall = global::Chuletas.Properties.Resources.image_position;
            resources.ApplyResources(kryptonRibbonGroupButtonEx1, "bImagePosition");
            kryptonRibbonGroupButtonEx1.KryptonContextMenu = kryptonContextMenu2;
            // 
            // kryptonContextMenu2
            // 
            kryptonContextMenu2.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            kryptonContextMenuHeading1,
            this.imagePositionInlineGallery,
            kryptonContextMenuHeading2,
            this.imagePositionFloatGallery});
            // 
            // kryptonContextMenuHeading1
            // 
            resources.ApplyResources(kryptonContextMenuHeading1, "imagePositionInlineHeading");
            // 
            // imagePositionInlineGallery
            // 
            this.imagePositionInlineGallery.ImageIndexEnd = 0;
            this.imagePositionInlineGallery.ImageIndexStart = 0;
            this.imagePositionInlineGallery.LineItems = 2;
            this.imagePositionInlineGallery.SelectedIndexChanged += new System.EventHandler(this.imagePositionInlineGallery_SelectedIndexChanged);
            // 
            // kryptonContextMenuHeading2
            // 
            resources.ApplyResources(kryptonContextMenuHeading2, "imagePositionFloatHeading");
            // 
            // imagePositionFloatGallery
            // 
            this.imagePositionFloatGallery.ImageIndexEnd = 2;
            this.imagePositionFloatGallery.ImageIndexStart = 1;
            this.imagePositionFloatGallery.LineItems = 2;
            this.imagePositionFloatGallery.SelectedIndexChanged += new System.EventHandler(this.imagePositionFloatGallery_SelectedIndexChanged);
            // 
            // kryptonRibbonGroupButton1
            // 
            kryptonRibbonGroupButton1.ImageLarge = global::Chuletas.Properties.Resources.image_replace;
            kryptonRibbonGroupButton1.ImageSmall = global::Chuletas.Properties.Resources.image_replace;
            resources.ApplyResources(kryptonRibbonGroupButton1, "bReplaceImage");
            kryptonRibbonGroupButton1.Click += new System.EventHandler(this.bReplaceImage_Click);
            // 
            // bRotate
            // 
            this.bRotate.ButtonType = ComponentFactory.Krypton.Ribbon.GroupButtonType.DropDown;
            this.bRotate.ImageLarge = global::Chuletas.Properties.Resources.image_rotate;
            this.bRotate.ImageSmall = global::Chuletas.Properties.Resources.image_rotate;
            resources.ApplyResources(this.bRotate, "bRotate");
            this.bRotate.KryptonContextMenu = kryptonContextMenu3;
            // 
            // kryptonContextMenu3
            // 
            kryptonContextMenu3.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            kryptonContextMenuHeading3,
            kryptonContextMenuItems1});
            // 
            // kryptonContextMenuHeading3
            // 
            resources.ApplyResources(kryptonContextMenuHeading3, "rotateMenuHeading");
            // 
            // kryptonContextMenuItems1
            // 
            kryptonContextMenuItems1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            kryptonContextMenuItem1,
            kryptonContextMenuItem2,
            kryptonContextMenuItem3,
            kryptonContextMenuItem4});
            // 
            // kryptonContextMenuItem1
            // 
            kryptonContextMenuItem1.Image = global::Chuletas.Properties.Resources.image_rotate_90right;
            resources.ApplyResources(kryptonContextMenuItem1, "rotate90r");
            kryptonContextMenuItem1.Click += new System.EventHandler(this.rotate90r_Click);
            // 
            // kryptonContextMenuItem2
            // 
            kryptonContextMenuItem2.Image = global::Chuletas.Properties.Resources.image_rotate_90left;
            resources.ApplyResources(kryptonContextMenuItem2, "rotate90l");
            kryptonContextMenuItem2.Click += new System.EventHandler(this.rotate90l_Click);
            // 
            // kryptonContextMenuItem3
            // 
            kryptonContextMenuItem3.Image = global::Chuletas.Properties.Resources.image_rotate_vertical_flip;
            resources.ApplyResources(kryptonContextMenuItem3, "rotateVerticalFlip");
            kryptonContextMenuItem3.Click += new System.EventHandler(this.rotateVerticalFlip_Click);
            // 
            // kryptonContextMenuItem4
            // 
            kryptonContextMenuItem4.Image = global::Chuletas.Properties.Resources.image_rotate_horizontal_flip;
            resources.ApplyResources(kryptonContextMenuItem4, "rotateHorizontalFlip");
            kryptonContextMenuItem4.Click += new System.EventHandler(this.rotateHorizontalFlip_Click);
            // 
            // kryptonRibbonGroupLines2
            // 
            kryptonRibbonGroupLines2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.bSaveImage,
            this.bRestore});
            // 
            // bSaveImage
            // 
            this.bSaveImage.ImageSmall = global::Chuletas.Properties.Resources.image_save;
            resources.ApplyResources(this.bSaveImage, "bSaveImage");
            this.bSaveImage.Click += new System.EventHandler(this.bSaveImage_Click);
            // 
            // bRestore
            // 
            this.bRestore.ImageSmall = global::Chuletas.Properties.Resources.image_restore;
            resources.ApplyResources(this.bRestore, "bRestore");
            this.bRestore.Click += new System.EventHandler(this.bRestore_Click);
            // 
            // kryptonRibbonGroupTriple3
            // 
            kryptonRibbonGroupTriple3.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupButton2,
            this.bOpen});
            // 
            // kryptonRibbonGroupButton2
            // 
            kryptonRibbonGroupButton2.ImageLarge = global::Chuletas.Properties.Resources.image_delete;
            kryptonRibbonGroupButton2.ImageSmall = global::Chuletas.Properties.Resources.image_delete;
            resources.ApplyResources(kryptonRibbonGroupButton2, "bDelete");
            kryptonRibbonGroupButton2.Click += new System.EventHandler(this.bDelete_Click);
            // 
            // bOpen
            // 
            this.bOpen.ImageLarge = global::Chuletas.Properties.Resources.image_open;
            this.bOpen.ImageSmall = global::Chuletas.Properties.Resources.image_open;
            resources.ApplyResources(this.bOpen, "bOpen");
            this.bOpen.Click += new System.EventHandler(this.bOpen_Click);
            // 
            // groupImageSize
            // 
            groupImageSize.DialogBoxLauncher = false;
            groupImageSize.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            kryptonRibbonGroupLines4,
            kryptonRibbonGroupTriple6});
            resources.ApplyResources(groupImageSize, "groupImageSize");
            // 
            // kryptonRibbonGroupLines4
            // 
            kryptonRibbonGroupLines4.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupLabel1,
            this.imageHeight,
            kryptonRibbonGroupLabel3,
            this.imageWidth});
            // 
            // kryptonRibbonGroupLabel1
            // 
            kryptonRibbonGroupLabel1.ImageSmall = global::Chuletas.Properties.Resources.size_height;
            resources.ApplyResources(kryptonRibbonGroupLabel1, "imageHeightLabel");
            // 
            // imageHeight
            // 
            resources.ApplyResources(this.imageHeight, "imageHeight");
            this.imageHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.imageHeight.MaximumSize = new System.Drawing.Size(50, 0);
            this.imageHeight.MinimumSize = new System.Drawing.Size(50, 0);
            this.imageHeight.ValueChanged += new System.EventHandler(this.ImageSizeChanged);
            // 
            // kryptonRibbonGroupLabel3
            // 
            kryptonRibbonGroupLabel3.ImageSmall = global::Chuletas.Properties.Resources.size_width;
            resources.ApplyResources(kryptonRibbonGroupLabel3, "imageWidthLabel");
            // 
            // imageWidth
            // 
            resources.ApplyResources(this.imageWidth, "imageWidth");
            this.imageWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.imageWidth.MaximumSize = new System.Drawing.Size(50, 0);
            this.imageWidth.MinimumSize = new System.Drawing.Size(50, 0);
            this.imageWidth.ValueChanged += new System.EventHandler(this.ImageSizeChanged);
            // 
            // kryptonRibbonGroupTriple6
            // 
            kryptonRibbonGroupTriple6.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupButton11});
            // 
            // kryptonRibbonGroupButton11
            // 
            kryptonRibbonGroupButton11.ImageLarge = global::Chuletas.Properties.Resources.image_automatic_size;
            kryptonRibbonGroupButton11.ImageSmall = global::Chuletas.Properties.Resources.image_automatic_size;
            resources.ApplyResources(kryptonRibbonGroupButton11, "bAutomaticaSize");
            kryptonRibbonGroupButton11.Click += new System.EventHandler(this.bAutomaticaSize_Click);
            // 
            // groupInfo
            // 
            groupInfo.DialogBoxLauncher = false;
            groupInfo.Image = global::Chuletas.Properties.Resources.doc_properties;
            groupInfo.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            kryptonRibbonGroupLines12});
            resources.ApplyResources(groupInfo, "groupInfo");
            // 
            // kryptonRibbonGroupLines12
            // 
            kryptonRibbonGroupLines12.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupLabel21,
            this.alternativeText});
            // 
            // kryptonRibbonGroupLabel21
            // 
            resources.ApplyResources(kryptonRibbonGroupLabel21, "alternativeTextLabel");
            // 
            // alternativeText
            // 
            resources.ApplyResources(this.alternativeText, "alternativeText");
            this.alternativeText.MaximumSize = new System.Drawing.Size(175, 0);
            this.alternativeText.Text = "";
            this.alternativeText.TextChanged += new System.EventHandler(this.alternativeText_TextChanged);
            // 
            // groupBorder
            // 
            groupBorder.DialogBoxLauncher = false;
            groupBorder.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            kryptonRibbonGroupLines13,
            kryptonRibbonGroupTriple11});
            resources.ApplyResources(groupBorder, "groupBorder");
            // 
            // kryptonRibbonGroupLines13
            // 
            kryptonRibbonGroupLines13.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupLabel22,
            this.borderSize,
            kryptonRibbonGroupLabel23,
            this.borderType});
            // 
            // kryptonRibbonGroupLabel22
            // 
            resources.ApplyResources(kryptonRibbonGroupLabel22, "labelBorderSize");
            // 
            // borderSize
            // 
            resources.ApplyResources(this.borderSize, "borderSize");
            this.borderSize.MaximumSize = new System.Drawing.Size(75, 0);
            this.borderSize.MinimumSize = new System.Drawing.Size(50, 0);
            this.borderSize.ValueChanged += new System.EventHandler(this.borderSize_ValueChanged);
            // 
            // kryptonRibbonGroupLabel23
            // 
            resources.ApplyResources(kryptonRibbonGroupLabel23, "labelBorderType");
            // 
            // borderType
            // 
            this.borderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.borderType.DropDownWidth = 75;
            this.borderType.FormattingEnabled = false;
            resources.ApplyResources(this.borderType, "borderType");
            this.borderType.MaximumSize = new System.Drawing.Size(78, 0);
            this.borderType.MinimumSize = new System.Drawing.Size(50, 0);
            this.borderType.Text = "";
            this.borderType.SelectedIndexChanged += new System.EventHandler(this.borderType_SelectedIndexChanged);
            // 
            // kryptonRibbonGroupTriple11
            // 
            kryptonRibbonGroupTriple11.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.bBorderColor});
            // 
            // bBorderColor
            // 
            this.bBorderColor.ButtonType = ComponentFactory.Krypton.Ribbon.GroupButtonType.DropDown;
            this.bBorderColor.ImageLarge = global::Chuletas.Properties.Resources.table_border_color;
            this.bBorderColor.ImageSmall = global::Chuletas.Properties.Resources.table_border_color;
            resources.ApplyResources(this.bBorderColor, "bBorderColor");
            this.bBorderColor.RecentColors = new System.Drawing.Color[0];
            this.bBorderColor.SelectedRectLarge = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bBorderColor.SelectedRectSmall = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bBorderColor.SelectedColorChanged += new System.EventHandler<ComponentFactory.Krypton.Toolkit.ColorEventArgs>(this.bBorderColor_SelectedColorChanged);
            // 
            // groupEquation
            // 
            this.groupEquation.DialogBoxLauncher = false;
            this.groupEquation.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple1});
            resources.ApplyResources(this.groupEquation, "groupEquation");
            // 
            // kryptonRibbonGroupTriple1
            // 
            this.kryptonRibbonGroupTriple1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            kryptonRibbonGroupButton15});
            // 
            // kryptonRibbonGroupButton15
            // 
            kryptonRibbonGroupButton15.ImageLarge = global::Chuletas.Properties.Resources.insert_formula;
            kryptonRibbonGroupButton15.ImageSmall = global::Chuletas.Properties.Resources.insert_formula;
            resources.ApplyResources(kryptonRibbonGroupButton15, "bEditEquation");
            kryptonRibbonGroupButton15.Click += new System.EventHandler(this.bEditEquation_Click);
            // 
            // ImageDesigner
            //             
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ImageDesigner";
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Owns the designer-created components released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupNumericUpDown imageHeight;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupNumericUpDown imageWidth;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton bRestore;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox alternativeText;
        private SaveFileDialog saveImageDialog;
        private OpenFileDialog openImageDialog;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuImageSelect imagePositionInlineGallery;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuImageSelect imagePositionFloatGallery;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton bRotate;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton bSaveImage;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton bOpen;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupNumericUpDown borderSize;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupComboBox borderType;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupColorButton bBorderColor;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupEquation;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple1;

    }
}
