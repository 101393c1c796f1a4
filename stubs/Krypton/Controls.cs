// Stand-in replacement for the Krypton toolkit written for this project: plain WinForms controls with the toolkit's names.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum LabelStyle
    {
        NormalPanel,
        ItalicPanel,
        BoldPanel,
        TitleControl,
        BoldControl
    }

    public enum PaletteBackStyle
    {
        PanelClient,
        ControlGroupBox,
        ButtonCustom2
    }

    public enum PaletteBorderStyle
    {
        ControlGroupBox
    }

    public enum PaletteTrackBarSize
    {
        Medium,
        Large
    }

    public enum PaletteRelativeAlign
    {
        Near,
        Far
    }

    [Flags]
    public enum PaletteDrawBorders
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8
    }

    public enum VisualOrientation
    {
        Top,
        Bottom
    }

    public enum RelativePositionAlign
    {
        Near,
        Far
    }

    internal static class Styles
    {
        public static Font LabelFont(Font font, LabelStyle style)
        {
            switch (style)
            {
                case LabelStyle.TitleControl: return new Font(font.FontFamily, 12f, FontStyle.Bold);
                case LabelStyle.BoldPanel:
                case LabelStyle.BoldControl: return new Font(font, FontStyle.Bold);
                case LabelStyle.ItalicPanel: return new Font(font, FontStyle.Italic);
                default: return new Font(font, FontStyle.Regular);
            }
        }

        public static Color BackColor(PaletteBackStyle style)
        {
            switch (style)
            {
                case PaletteBackStyle.PanelClient: return KryptonManager.BackColor;
                case PaletteBackStyle.ControlGroupBox: return Color.White;
                case PaletteBackStyle.ButtonCustom2: return Color.FromArgb(235, 235, 235);
                default: return Color.FromArgb(245, 248, 252);
            }
        }
    }

    /// <summary>
    /// Texts and image of a control, kept in the control itself.
    /// </summary>
    public class ContentValues
    {
        private readonly Control _owner;
        private readonly Action<Image> _setImage;
        private Image _image;
        private Color _transparent = Color.Empty;

        internal ContentValues(Control owner, Action<Image> setImage)
        {
            _owner = owner;
            _setImage = setImage;
        }

        public string Text
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }

        /// <summary>
        /// Kept but never shown by this stub, whereas Krypton draws ExtraText as a second text
        /// beside Text.
        /// </summary>
        public string ExtraText { get; set; }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Apply();
            }
        }

        public Color ImageTransparentColor
        {
            get { return _transparent; }
            set
            {
                _transparent = value;
                Apply();
            }
        }

        private void Apply()
        {
            if (_setImage == null) return;
            Image shown = _image;
            if (_image is Bitmap && !_transparent.IsEmpty && _transparent.A != 0)
            {
                var copy = new Bitmap(_image);
                copy.MakeTransparent(_transparent);
                shown = copy;
            }
            _setImage(shown);
        }
    }

    public class PaletteBorder
    {
        /// <summary>
        /// Only stored: this stub draws no borders from it, whereas in Krypton this selects which
        /// edges of the control's border are drawn.
        /// </summary>
        public PaletteDrawBorders DrawBorders { get; set; } = PaletteDrawBorders.Top | PaletteDrawBorders.Bottom | PaletteDrawBorders.Left | PaletteDrawBorders.Right;
    }

    public class PaletteContentImage
    {
        private readonly Control _owner;

        internal PaletteContentImage(Control owner)
        {
            _owner = owner;
        }

        public PaletteRelativeAlign ImageH
        {
            set
            {
                var button = _owner as ButtonBase;
                if (button == null) return;
                button.ImageAlign = value == PaletteRelativeAlign.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                button.TextImageRelation = value == PaletteRelativeAlign.Far ? TextImageRelation.TextBeforeImage : TextImageRelation.ImageBeforeText;
            }
        }
    }

    public class PaletteContent
    {
        private readonly Control _owner;

        internal PaletteContent(Control owner)
        {
            _owner = owner;
            Image = new PaletteContentImage(owner);
        }

        public PaletteContentImage Image { get; private set; }

        public Color Color1
        {
            get { return _owner.ForeColor; }
            set { _owner.ForeColor = value; }
        }

        public Padding Padding
        {
            get { return _owner.Padding; }
            set { _owner.Padding = value; }
        }
    }

    public class PaletteText
    {
        private readonly Control _owner;

        internal PaletteText(Control owner)
        {
            _owner = owner;
        }

        public Font Font
        {
            get { return _owner.Font; }
            set { _owner.Font = value; }
        }
    }

    public class PaletteBack
    {
        private readonly Control _owner;

        internal PaletteBack(Control owner)
        {
            _owner = owner;
        }

        public Color Color1
        {
            get { return _owner.BackColor; }
            set
            {
                // Transparent backs are only honoured by controls that support them.
                try
                {
                    _owner.BackColor = value;
                }
                catch (ArgumentException)
                {
                    _owner.BackColor = _owner.Parent != null ? _owner.Parent.BackColor : SystemColors.Control;
                }
            }
        }
    }

    /// <summary>
    /// Look of a control in every state; each part writes straight to the control.
    /// </summary>
    public class PaletteState
    {
        public PaletteState(Control owner)
        {
            Border = new PaletteBorder();
            Content = new PaletteContent(owner);
            ShortText = new PaletteText(owner);
            Back = Panel = new PaletteBack(owner);
        }

        public PaletteBorder Border { get; private set; }
        public PaletteContent Content { get; private set; }
        public PaletteText ShortText { get; private set; }
        public PaletteBack Back { get; private set; }
        public PaletteBack Panel { get; private set; }
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        private PaletteBackStyle _style;

        public KryptonPanel()
        {
            PanelBackStyle = PaletteBackStyle.PanelClient;
        }

        public PaletteBackStyle PanelBackStyle
        {
            get { return _style; }
            set
            {
                _style = value;
                BackColor = Styles.BackColor(value);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonGroup : Panel, ISupportInitialize
    {
        public KryptonGroup()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Panel = new KryptonPanel { Dock = DockStyle.Fill, PanelBackStyle = PaletteBackStyle.ControlGroupBox };
            Controls.Add(Panel);
        }

        public KryptonPanel Panel { get; private set; }

        public PaletteBackStyle GroupBackStyle
        {
            get { return Panel.PanelBackStyle; }
            set { Panel.PanelBackStyle = value; }
        }

        /// <summary>
        /// Only stored: this stub always draws a FixedSingle border, whereas Krypton uses this
        /// style to choose the look of the group's border.
        /// </summary>
        public PaletteBorderStyle GroupBorderStyle { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GroupBoxValues
    {
        private readonly KryptonGroupBox _owner;
        private string _heading = "";
        private string _description = "";

        internal GroupBoxValues(KryptonGroupBox owner)
        {
            _owner = owner;
        }

        public string Heading
        {
            get { return _heading; }
            set
            {
                _heading = value ?? "";
                Show();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value ?? "";
                Show();
            }
        }

        public Color ImageTransparentColor { get; set; }

        private void Show()
        {
            // The stub puts heading and description into the GroupBox's single caption, for
            // example "Audio - Output", whereas Krypton draws the description as separate text in
            // its caption.
            _owner.Text = _description.Length == 0 ? _heading : _heading + " - " + _description;
        }
    }

    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        public KryptonGroupBox()
        {
            Panel = new KryptonPanel { Dock = DockStyle.Fill, PanelBackStyle = PaletteBackStyle.ControlGroupBox };
            Controls.Add(Panel);
            Values = new GroupBoxValues(this);
        }

        public KryptonPanel Panel { get; private set; }
        public GroupBoxValues Values { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ContentValues(this, image => Image = image);
            StateCommon = new PaletteState(this);
            TextImageRelation = TextImageRelation.ImageBeforeText;
            UseVisualStyleBackColor = true;
        }

        public ContentValues Values { get; private set; }
        public PaletteState StateCommon { get; private set; }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            Values = new ContentValues(this, image => Image = image);
            AutoSize = true;
        }

        public ContentValues Values { get; private set; }
    }

    /// <summary>
    /// A button that stays pressed; the check state flips before Click is raised.
    /// </summary>
    public class KryptonCheckButton : CheckBox
    {
        public KryptonCheckButton()
        {
            Appearance = Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
            Values = new ContentValues(this, image => Image = image);
        }

        public ContentValues Values { get; private set; }
    }

    /// <summary>
    /// Keeps exactly one of its check buttons checked.
    /// </summary>
    public class KryptonCheckSet : Component, ISupportInitialize
    {
        private KryptonCheckButton _checked;
        private bool _updating;

        public KryptonCheckSet(IContainer container)
        {
            container.Add(this);
            CheckButtons = new KryptonList<KryptonCheckButton>(button => button.CheckedChanged += ButtonCheckedChanged,
                                                               button => button.CheckedChanged -= ButtonCheckedChanged);
        }

        public event EventHandler CheckedButtonChanged;

        public KryptonList<KryptonCheckButton> CheckButtons { get; private set; }

        public KryptonCheckButton CheckedButton
        {
            get { return _checked; }
            set
            {
                _updating = true;
                foreach (KryptonCheckButton button in CheckButtons)
                {
                    button.Checked = button == value;
                }
                _updating = false;
                if (_checked != value)
                {
                    _checked = value;
                    if (CheckedButtonChanged != null) CheckedButtonChanged(this, EventArgs.Empty);
                }
            }
        }

        private void ButtonCheckedChanged(object sender, EventArgs e)
        {
            if (_updating) return;
            var button = (KryptonCheckButton)sender;
            if (button.Checked)
            {
                CheckedButton = button;
            }
            else if (button == _checked)
            {
                // A click on the checked button leaves it checked.
                _updating = true;
                button.Checked = true;
                _updating = false;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonLabel : Label
    {
        private LabelStyle _style = LabelStyle.NormalPanel;

        public KryptonLabel()
        {
            AutoSize = true;
            BackColor = Color.Transparent;
            Values = new ContentValues(this, image =>
            {
                Image = image;
                ImageAlign = ContentAlignment.MiddleLeft;
                if (image != null) Padding = new Padding(image.Width + 2, 0, 0, 0);
            });
            StateCommon = new PaletteState(this);
        }

        public ContentValues Values { get; private set; }
        public PaletteState StateCommon { get; private set; }

        public LabelStyle LabelStyle
        {
            get { return _style; }
            set
            {
                _style = value;
                Font = Styles.LabelFont(Font, value);
            }
        }
    }

    public class KryptonWrapLabel : Label
    {
        private LabelStyle _style = LabelStyle.NormalPanel;

        public LabelStyle LabelStyle
        {
            get { return _style; }
            set
            {
                _style = value;
                Font = Styles.LabelFont(Font, value);
            }
        }
    }

    public class KryptonLinkLabel : KryptonLabel
    {
        public KryptonLinkLabel()
        {
            ForeColor = Color.FromArgb(0, 102, 204);
            Cursor = Cursors.Hand;
            Font = new Font(Font, FontStyle.Underline);
        }

        public event EventHandler LinkClicked;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            OnLinkClicked(e);
        }

        protected virtual void OnLinkClicked(EventArgs e)
        {
            if (LinkClicked != null) LinkClicked(this, e);
        }
    }

    public class KryptonTextBox : TextBox
    {
        public KryptonTextBox()
        {
            ButtonSpecs = ButtonSpecAny.HostOver(this);
        }

        public KryptonList<ButtonSpecAny> ButtonSpecs { get; private set; }
    }

    public class KryptonListBox : ListBox
    {
    }

    public class KryptonNumericUpDown : NumericUpDown
    {
    }

    public class KryptonTrackBar : TrackBar
    {
        private PaletteBackStyle _style;
        private PaletteTrackBarSize _size = PaletteTrackBarSize.Medium;

        public PaletteBackStyle BackStyle
        {
            get { return _style; }
            set
            {
                _style = value;
                if (DrawBackground) BackColor = Styles.BackColor(value);
            }
        }

        /// <summary>
        /// In this stub DrawBackground only gates the BackStyle setter, so turning it on later does
        /// not apply the colour, whereas in Krypton it decides whether the background is drawn.
        /// </summary>
        public bool DrawBackground { get; set; }

        public PaletteTrackBarSize TrackBarSize
        {
            get { return _size; }
            set
            {
                _size = value;
                AutoSize = false;
                Height = value == PaletteTrackBarSize.Large ? 45 : 35;
            }
        }

        /// <summary>
        /// Only stored: this stub draws a plain track, whereas in Krypton this draws the track as a
        /// widening volume wedge.
        /// </summary>
        public bool VolumeControl { get; set; }
    }

    public class ColorStrings
    {
        /// <summary>
        /// These defaults are Spanish in this stub, whereas Krypton's default colour strings are in
        /// English.
        /// </summary>
        public string MoreColors { get; set; } = "Más colores...";
        public string NoColor { get; set; } = "Sin color";
        public string RecentColors { get; set; } = "Colores recientes";
        public string StandardColors { get; set; } = "Colores estándar";
        public string ThemeColors { get; set; } = "Colores del tema";
    }

    /// <summary>
    /// Colours offered by the colour buttons and colour menus.
    /// </summary>
    internal static class ColorChooser
    {
        public static readonly Color[] Standard =
        {
            Color.Black, Color.White, Color.DarkRed, Color.Red, Color.Orange, Color.Yellow, Color.LightGreen,
            Color.Green, Color.LightBlue, Color.Blue, Color.DarkBlue, Color.Purple, Color.Gray
        };

        public static Image Swatch(Color color)
        {
            var bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                if (color.IsEmpty || color.A == 0)
                {
                    g.Clear(Color.White);
                    g.DrawLine(Pens.Red, 0, 15, 15, 0);
                }
                else
                {
                    g.Clear(color);
                }
                g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
            }
            return bitmap;
        }

        /// <summary>
        /// Drop-down of recent, standard and custom colours; calls pick with the chosen colour.
        /// </summary>
        public static ContextMenuStrip Menu(ColorStrings strings, IEnumerable<Color> recent, Action<Color> pick)
        {
            var menu = new ContextMenuStrip();
            var seen = new List<Color>();
            if (recent != null)
            {
                foreach (Color color in recent)
                {
                    if (seen.Count == 0) menu.Items.Add(new ToolStripLabel(strings.RecentColors) { Font = new Font(menu.Font, FontStyle.Bold) });
                    seen.Add(color);
                    Color c = color;
                    menu.Items.Add(ColorName(color), Swatch(color), (s, e) => pick(c));
                }
            }
            menu.Items.Add(new ToolStripLabel(strings.StandardColors) { Font = new Font(menu.Font, FontStyle.Bold) });
            foreach (Color color in Standard)
            {
                Color c = color;
                menu.Items.Add(ColorName(color), Swatch(color), (s, e) => pick(c));
            }
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(strings.NoColor, Swatch(Color.Empty), (s, e) => pick(Color.Empty));
            menu.Items.Add(strings.MoreColors, null, (s, e) =>
            {
                using (var dialog = new ColorDialog { FullOpen = true })
                {
                    if (dialog.ShowDialog() == DialogResult.OK) pick(dialog.Color);
                }
            });
            return menu;
        }

        private static string ColorName(Color color)
        {
            return color.IsNamedColor ? color.Name : "#" + (color.ToArgb() & 0xFFFFFF).ToString("X6");
        }

        /// <summary>
        /// Paints the chosen colour into the given part of an image.
        /// </summary>
        public static Image Mark(Image image, Rectangle rect, Color color)
        {
            if (image == null || rect.IsEmpty) return image;
            var copy = new Bitmap(image);
            using (Graphics g = Graphics.FromImage(copy))
            using (var brush = new SolidBrush(color.IsEmpty ? Color.Transparent : color))
            {
                g.FillRectangle(brush, rect);
            }
            return copy;
        }
    }

    public class KryptonColorButton : Button
    {
        private Color _color = Color.Red;
        private Image _image;
        private Rectangle _rect = new Rectangle(0, 12, 16, 4);

        public KryptonColorButton()
        {
            Strings = new ColorStrings();
            Values = new ContentValues(this, image =>
            {
                _image = image;
                ShowColor();
            });
            TextImageRelation = TextImageRelation.ImageBeforeText;
            ShowColor();
        }

        public event EventHandler<ColorEventArgs> SelectedColorChanged;

        public ColorStrings Strings { get; private set; }
        public ContentValues Values { get; private set; }
        /// <summary>
        /// Only stored: in this stub every click opens the colour menu, whereas in Krypton, with
        /// Splitter on, only the drop-down part opens it and the main part raises Click.
        /// </summary>
        public bool Splitter { get; set; }

        public Rectangle SelectedRect
        {
            get { return _rect; }
            set
            {
                _rect = value;
                ShowColor();
            }
        }

        public Color SelectedColor
        {
            get { return _color; }
            set
            {
                if (_color == value) return;
                _color = value;
                ShowColor();
                if (SelectedColorChanged != null) SelectedColorChanged(this, new ColorEventArgs(value));
            }
        }

        private void ShowColor()
        {
            Image = _image != null ? ColorChooser.Mark(_image, _rect, _color) : ColorChooser.Swatch(_color);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Passing null gives no recent colours, and this stub's menu has no theme colours
            // (ThemeColors goes unused), whereas Krypton's colour menu can show both.
            ColorChooser.Menu(Strings, null, color => SelectedColor = color).Show(this, 0, Height);
        }
    }
}
