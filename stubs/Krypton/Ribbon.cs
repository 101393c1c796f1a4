// Stand-in replacement for the Krypton toolkit written for this project: the ribbon, built from WinForms panels and buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Ribbon
{
    public enum GroupButtonType
    {
        Push,
        Check,
        Split,
        DropDown
    }

    public enum GroupItemSize
    {
        Small,
        Medium,
        Large
    }

    internal static class RibbonLook
    {
        public static readonly ToolTip Tips = new ToolTip();
        public static readonly Color Checked = Color.FromArgb(255, 214, 140);
        public const int BodyHeight = 100;
        public const int HeaderHeight = 28;

        public static void SetTip(Control control, string title, string body)
        {
            string text = string.Join(Environment.NewLine, new[] { title, body }.Where(s => !string.IsNullOrEmpty(s)));
            Tips.SetToolTip(control, text);
        }

        public static KryptonRibbon FindRibbon(Control control)
        {
            while (control != null && !(control is KryptonRibbon))
            {
                control = control.Parent;
            }
            return (KryptonRibbon)control;
        }

        public static ColorStrings Strings(Control control)
        {
            KryptonRibbon ribbon = FindRibbon(control);
            return ribbon != null ? ribbon.RibbonStrings : new RibbonStrings();
        }
    }

    /// <summary>
    /// Flat button kept out of the tab order; a split button tells its drop part apart.
    /// </summary>
    internal class RibbonButton : Button
    {
        private bool _dropPressed;

        public RibbonButton()
        {
            TabStop = false;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 231, 162);
            BackColor = Color.Transparent;
            Margin = new Padding(1);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public event EventHandler DropPartClick;

        public GroupButtonType ButtonType { get; set; }

        public bool Large { get; set; }

        private bool HasArrow
        {
            get { return ButtonType == GroupButtonType.DropDown || ButtonType == GroupButtonType.Split; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _dropPressed = ButtonType == GroupButtonType.Split && (Large ? e.Y >= Height - 18 : e.X >= Width - 13);
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            bool drop = _dropPressed;
            _dropPressed = false;
            if (drop)
            {
                if (DropPartClick != null) DropPartClick(this, e);
            }
            else
            {
                base.OnClick(e);
            }
        }

        public void UpdatePadding()
        {
            Padding = HasArrow ? (Large ? new Padding(0, 0, 0, 10) : new Padding(0, 0, 12, 0)) : Padding.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!HasArrow) return;
            int x = Large ? Width / 2 : Width - 8;
            int y = Large ? Height - 7 : Height / 2;
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                e.Graphics.FillPolygon(brush, new[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
            }
            if (ButtonType == GroupButtonType.Split)
            {
                if (Large) e.Graphics.DrawLine(Pens.Silver, 2, Height - 16, Width - 3, Height - 16);
                else e.Graphics.DrawLine(Pens.Silver, Width - 14, 3, Width - 14, Height - 4);
            }
        }
    }

    /// <summary>
    /// Lays its children out in rows, each row left to right.
    /// </summary>
    internal class RowsPanel : FlowLayoutPanel
    {
        public RowsPanel()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Margin = new Padding(1);
            BackColor = Color.Transparent;
        }

        public void Arrange(IList<Control> controls, int perRow)
        {
            SuspendLayout();
            foreach (Control row in Controls.Cast<Control>().ToList())
            {
                row.Controls.Clear();
                Controls.Remove(row);
                row.Dispose();
            }
            perRow = Math.Max(1, perRow);
            for (int i = 0; i < controls.Count; i += perRow)
            {
                var row = new FlowLayoutPanel
                {
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    WrapContents = false,
                    Margin = Padding.Empty,
                    BackColor = Color.Transparent
                };
                row.Controls.AddRange(controls.Skip(i).Take(perRow).ToArray());
                Controls.Add(row);
            }
            ResumeLayout(true);
        }
    }

    public abstract class KryptonRibbonGroupItem : Component
    {
        private bool _visible = true;
        private bool _enabled = true;
        private string _textLine1 = "";
        private string _textLine2 = "";
        private string _toolTipTitle;
        private string _toolTipBody;
        private GroupItemSize _size = GroupItemSize.Large;

        /// <summary>
        /// The WinForms control that shows the item in its group.
        /// </summary>
        protected internal abstract Control Control { get; }

        /// <summary>
        /// The size the container gives the item.
        /// </summary>
        internal GroupItemSize ItemSize
        {
            get { return _size; }
            set
            {
                _size = value;
                UpdateLook();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Control.Visible = value;
            }
        }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                UpdateLook();
            }
        }

        public string TextLine1
        {
            get { return _textLine1; }
            set
            {
                _textLine1 = value ?? "";
                UpdateLook();
            }
        }

        public string TextLine2
        {
            get { return _textLine2; }
            set
            {
                _textLine2 = value ?? "";
                UpdateLook();
            }
        }

        public string KeyTip { get; set; }

        public string ToolTipTitle
        {
            get { return _toolTipTitle; }
            set
            {
                _toolTipTitle = value;
                RibbonLook.SetTip(Control, _toolTipTitle, _toolTipBody);
            }
        }

        public string ToolTipBody
        {
            get { return _toolTipBody; }
            set
            {
                _toolTipBody = value;
                RibbonLook.SetTip(Control, _toolTipTitle, _toolTipBody);
            }
        }

        internal virtual void UpdateLook()
        {
            Control.Enabled = _enabled;
        }
    }

    public abstract class KryptonRibbonGroupContainer : KryptonRibbonGroupItem
    {
    }

    /// <summary>
    /// Items side by side at large size, or stacked when limited to medium or small.
    /// </summary>
    public class KryptonRibbonGroupTriple : KryptonRibbonGroupContainer
    {
        private readonly RowsPanel _panel = new RowsPanel();
        private GroupItemSize _maximumSize = GroupItemSize.Large;

        public KryptonRibbonGroupTriple()
        {
            Items = new KryptonList<KryptonRibbonGroupItem>(item => Arrange(), item => Arrange());
        }

        protected internal override Control Control
        {
            get { return _panel; }
        }

        public KryptonList<KryptonRibbonGroupItem> Items { get; private set; }

        public GroupItemSize MaximumSize
        {
            get { return _maximumSize; }
            set
            {
                _maximumSize = value;
                Arrange();
            }
        }

        private void Arrange()
        {
            foreach (KryptonRibbonGroupItem item in Items)
            {
                item.ItemSize = _maximumSize;
            }
            _panel.Arrange(Items.Select(item => item.Control).ToList(), _maximumSize == GroupItemSize.Large ? Items.Count : 1);
        }
    }

    /// <summary>
    /// Items spread over up to three lines.
    /// </summary>
    public class KryptonRibbonGroupLines : KryptonRibbonGroupContainer
    {
        private readonly RowsPanel _panel = new RowsPanel();

        public KryptonRibbonGroupLines()
        {
            Items = new KryptonList<KryptonRibbonGroupItem>(item => Arrange(), item => Arrange());
        }

        protected internal override Control Control
        {
            get { return _panel; }
        }

        public KryptonList<KryptonRibbonGroupItem> Items { get; private set; }

        public GroupItemSize MaximumSize { get; set; } = GroupItemSize.Large;

        private void Arrange()
        {
            foreach (KryptonRibbonGroupItem item in Items)
            {
                item.ItemSize = GroupItemSize.Medium;
            }
            _panel.Arrange(Items.Select(item => item.Control).ToList(), (Items.Count + 2) / 3);
        }
    }

    /// <summary>
    /// A row of small image buttons.
    /// </summary>
    public class KryptonRibbonGroupCluster : KryptonRibbonGroupContainer
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel
        {
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            WrapContents = false,
            Margin = new Padding(2),
            BackColor = Color.Transparent
        };

        public KryptonRibbonGroupCluster()
        {
            Items = new KryptonList<KryptonRibbonGroupItem>(item =>
            {
                item.ItemSize = GroupItemSize.Small;
                item.Control.Margin = Padding.Empty;
                _panel.Controls.Add(item.Control);
            }, item => _panel.Controls.Remove(item.Control));
        }

        protected internal override Control Control
        {
            get { return _panel; }
        }

        public KryptonList<KryptonRibbonGroupItem> Items { get; private set; }
    }

    public class KryptonRibbonGroupSeparator : KryptonRibbonGroupContainer
    {
        private readonly Label _line = new Label { AutoSize = false, Width = 2, Height = 66, BorderStyle = BorderStyle.Fixed3D, Margin = new Padding(3) };

        protected internal override Control Control
        {
            get { return _line; }
        }
    }

    public class KryptonRibbonGroupLabel : KryptonRibbonGroupItem
    {
        private readonly Label _label = new Label { AutoSize = true, Margin = new Padding(2, 5, 2, 2), BackColor = Color.Transparent, ImageAlign = ContentAlignment.MiddleLeft };
        private Image _imageSmall;

        protected internal override Control Control
        {
            get { return _label; }
        }

        public Image ImageSmall
        {
            get { return _imageSmall; }
            set
            {
                _imageSmall = value;
                UpdateLook();
            }
        }

        internal override void UpdateLook()
        {
            base.UpdateLook();
            _label.Text = (TextLine1 + " " + TextLine2).Trim();
            _label.Image = _imageSmall;
            _label.Padding = new Padding(_imageSmall != null ? _imageSmall.Width + 2 : 0, 0, 0, 0);
            if (_label.Text.Length == 0 && _imageSmall != null) _label.MinimumSize = _imageSmall.Size;
        }
    }

    /// <summary>
    /// A push, check, drop-down or split button.
    /// </summary>
    public class KryptonRibbonGroupButton : KryptonRibbonGroupItem, INotifyPropertyChanged
    {
        private readonly RibbonButton _button = new RibbonButton();
        private GroupButtonType _type;
        private Image _imageLarge;
        private Image _imageSmall;
        private bool _checked;
        private KryptonCommand _command;

        public KryptonRibbonGroupButton()
        {
            _button.Click += delegate { OnMainClick(); };
            _button.DropPartClick += delegate { OnDropDown(_button); };
            UpdateLook();
        }

        public event EventHandler Click;
        public event PropertyChangedEventHandler PropertyChanged;

        protected internal override Control Control
        {
            get { return _button; }
        }

        public GroupButtonType ButtonType
        {
            get { return _type; }
            set
            {
                _type = value;
                UpdateLook();
            }
        }

        public Image ImageLarge
        {
            get { return _imageLarge; }
            set
            {
                _imageLarge = value;
                UpdateLook();
            }
        }

        public Image ImageSmall
        {
            get { return _imageSmall; }
            set
            {
                _imageSmall = value;
                UpdateLook();
            }
        }

        public Image ToolTipImage { get; set; }

        public KryptonContextMenu KryptonContextMenu { get; set; }

        public KryptonCommand KryptonCommand
        {
            get { return _command; }
            set
            {
                if (_command != null) _command.Changed -= CommandChanged;
                _command = value;
                if (_command != null) _command.Changed += CommandChanged;
                UpdateLook();
            }
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                UpdateLook();
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Checked"));
            }
        }

        private void CommandChanged(object sender, EventArgs e)
        {
            UpdateLook();
        }

        /// <summary>
        /// Shows the button's menu under it.
        /// </summary>
        protected virtual void OnDropDown(Control button)
        {
            if (KryptonContextMenu != null) KryptonContextMenu.Show(button, new Point(0, button.Height));
        }

        private void OnMainClick()
        {
            if (_type == GroupButtonType.DropDown)
            {
                OnDropDown(_button);
                return;
            }
            // A check button has its new state when Click is raised.
            if (_type == GroupButtonType.Check) Checked = !Checked;
            if (Click != null) Click(this, EventArgs.Empty);
            if (_command != null) _command.PerformExecute();
        }

        internal override void UpdateLook()
        {
            _button.Enabled = Enabled && (_command == null || _command.Enabled);
            _button.ButtonType = _type;
            _button.BackColor = _checked ? RibbonLook.Checked : Color.Transparent;
            Image small = _imageSmall ?? (_command != null ? _command.ImageSmall : null);
            string line1 = TextLine1.Length > 0 || _command == null ? TextLine1 : _command.TextLine1 ?? _command.Text ?? "";
            string text = ItemSize == GroupItemSize.Large ? (line1 + "\n" + TextLine2).Trim() : (line1 + " " + TextLine2).Trim();
            _button.Large = ItemSize == GroupItemSize.Large;
            if (ItemSize == GroupItemSize.Large)
            {
                _button.Image = _imageLarge ?? small;
                _button.TextImageRelation = TextImageRelation.ImageAboveText;
                _button.MinimumSize = new Size(40, RibbonLook.BodyHeight - 30);
                _button.Text = text;
            }
            else
            {
                _button.Image = small ?? _imageLarge;
                _button.TextImageRelation = TextImageRelation.ImageBeforeText;
                _button.MinimumSize = new Size(24, 22);
                // The project's pictures are blank placeholders, so small items keep their text.
                _button.Text = text;
            }
            _button.UpdatePadding();
            _button.Invalidate();
        }
    }

    public class KryptonRibbonGroupClusterButton : KryptonRibbonGroupButton
    {
    }

    /// <summary>
    /// A button with a colour; the drop part (or the whole button when it is a drop-down) picks it.
    /// </summary>
    public class KryptonRibbonGroupColorButton : KryptonRibbonGroupButton
    {
        private Color _color = Color.Red;

        public KryptonRibbonGroupColorButton()
        {
            ButtonType = GroupButtonType.Split;
        }

        public event EventHandler<ColorEventArgs> SelectedColorChanged;

        public Color[] RecentColors { get; set; }
        public Rectangle SelectedRectLarge { get; set; } = new Rectangle(0, 26, 32, 6);
        public Rectangle SelectedRectSmall { get; set; } = new Rectangle(0, 12, 16, 4);

        public Color SelectedColor
        {
            get { return _color; }
            set
            {
                if (_color == value) return;
                _color = value;
                UpdateLook();
                if (SelectedColorChanged != null) SelectedColorChanged(this, new ColorEventArgs(value));
            }
        }

        protected override void OnDropDown(Control button)
        {
            ColorChooser.Menu(RibbonLook.Strings(button), RecentColors, color => SelectedColor = color).Show(button, 0, button.Height);
        }

        internal override void UpdateLook()
        {
            base.UpdateLook();
            var button = (Button)Control;
            bool large = ItemSize == GroupItemSize.Large && ImageLarge != null;
            button.Image = button.Image != null
                ? ColorChooser.Mark(button.Image, large ? SelectedRectLarge : SelectedRectSmall, _color)
                : ColorChooser.Swatch(_color);
        }
    }

    public class KryptonRibbonGroupClusterColorButton : KryptonRibbonGroupColorButton
    {
    }

    public class KryptonRibbonGroupCheckBox : KryptonRibbonGroupItem
    {
        private readonly CheckBox _box = new CheckBox { AutoSize = true, Margin = new Padding(2), BackColor = Color.Transparent, TabStop = false };

        public KryptonRibbonGroupCheckBox()
        {
            _box.CheckedChanged += (s, e) => { if (CheckedChanged != null) CheckedChanged(this, e); };
        }

        public event EventHandler CheckedChanged;

        protected internal override Control Control
        {
            get { return _box; }
        }

        public bool Checked
        {
            get { return _box.Checked; }
            set { _box.Checked = value; }
        }

        internal override void UpdateLook()
        {
            base.UpdateLook();
            _box.Text = (TextLine1 + " " + TextLine2).Trim();
        }
    }

    /// <summary>
    /// Base of the ribbon's edit boxes: the box and its button specs share a panel.
    /// </summary>
    public abstract class KryptonRibbonGroupBox : KryptonRibbonGroupItem
    {
        private readonly Panel _panel = new Panel { Height = 23, Margin = new Padding(2, 1, 2, 1), BackColor = Color.Transparent };
        private Size _minimumSize;
        private Size _maximumSize;

        internal KryptonRibbonGroupBox(Control box)
        {
            box.Dock = DockStyle.Fill;
            _panel.Controls.Add(box);
            ButtonSpecs = ButtonSpecAny.Host(_panel);
            Resize();
        }

        protected internal override Control Control
        {
            get { return _panel; }
        }

        public KryptonList<ButtonSpecAny> ButtonSpecs { get; private set; }
        public bool AllowButtonSpecToolTips { get; set; }

        public Size MinimumSize
        {
            get { return _minimumSize; }
            set
            {
                _minimumSize = value;
                Resize();
            }
        }

        public Size MaximumSize
        {
            get { return _maximumSize; }
            set
            {
                _maximumSize = value;
                Resize();
            }
        }

        private void Resize()
        {
            int width = Math.Max(_minimumSize.Width, 121);
            _panel.Width = _maximumSize.Width > 0 ? Math.Min(width, _maximumSize.Width) : width;
        }
    }

    public class KryptonRibbonGroupComboBox : KryptonRibbonGroupBox
    {
        private readonly ComboBox _combo;

        public KryptonRibbonGroupComboBox() : this(new ComboBox())
        {
        }

        private KryptonRibbonGroupComboBox(ComboBox combo) : base(combo)
        {
            _combo = combo;
            _combo.SelectedIndexChanged += (s, e) => { if (SelectedIndexChanged != null) SelectedIndexChanged(this, e); };
            _combo.TextUpdate += (s, e) => { if (TextUpdate != null) TextUpdate(this, e); };
            _combo.DropDownClosed += (s, e) => { if (DropDownClosed != null) DropDownClosed(this, e); };
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler TextUpdate;
        public event EventHandler DropDownClosed;

        /// <summary>
        /// The WinForms box shown in the ribbon.
        /// </summary>
        public ComboBox ComboBox
        {
            get { return _combo; }
        }

        public ComboBox.ObjectCollection Items
        {
            get { return _combo.Items; }
        }

        public ComboBoxStyle DropDownStyle
        {
            get { return _combo.DropDownStyle; }
            set { _combo.DropDownStyle = value; }
        }

        public int DropDownWidth
        {
            get { return _combo.DropDownWidth; }
            set { _combo.DropDownWidth = value; }
        }

        public bool FormattingEnabled
        {
            get { return _combo.FormattingEnabled; }
            set { _combo.FormattingEnabled = value; }
        }

        public string DisplayMember
        {
            get { return _combo.DisplayMember; }
            set { _combo.DisplayMember = value; }
        }

        public string Text
        {
            get { return _combo.Text; }
            set { _combo.Text = value; }
        }

        public object SelectedItem
        {
            get { return _combo.SelectedItem; }
            set { _combo.SelectedItem = value; }
        }

        public int SelectedIndex
        {
            get { return _combo.SelectedIndex; }
            set { _combo.SelectedIndex = value; }
        }

        public bool DroppedDown
        {
            get { return _combo.DroppedDown; }
            set { _combo.DroppedDown = value; }
        }
    }

    public class KryptonRibbonGroupTextBox : KryptonRibbonGroupBox
    {
        private readonly TextBox _box;

        public KryptonRibbonGroupTextBox() : this(new TextBox())
        {
        }

        private KryptonRibbonGroupTextBox(TextBox box) : base(box)
        {
            _box = box;
            _box.TextChanged += (s, e) => { if (TextChanged != null) TextChanged(this, e); };
        }

        public event EventHandler TextChanged;

        public string Text
        {
            get { return _box.Text; }
            set { _box.Text = value; }
        }
    }

    public class KryptonRibbonGroupNumericUpDown : KryptonRibbonGroupBox
    {
        private readonly NumericUpDown _box;

        public KryptonRibbonGroupNumericUpDown() : this(new NumericUpDown { Maximum = 100 })
        {
        }

        private KryptonRibbonGroupNumericUpDown(NumericUpDown box) : base(box)
        {
            _box = box;
            _box.ValueChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, e); };
        }

        public event EventHandler ValueChanged;

        public int DecimalPlaces
        {
            get { return _box.DecimalPlaces; }
            set { _box.DecimalPlaces = value; }
        }

        public decimal Maximum
        {
            get { return _box.Maximum; }
            set { _box.Maximum = value; }
        }

        public decimal Minimum
        {
            get { return _box.Minimum; }
            set { _box.Minimum = value; }
        }

        /// <summary>
        /// A value outside Minimum..Maximum throws ArgumentOutOfRangeException.
        /// </summary>
        public decimal Value
        {
            get { return _box.Value; }
            set { _box.Value = value; }
        }
    }

    /// <summary>
    /// Panel of a group: the items side by side, the caption and launcher along the bottom.
    /// </summary>
    internal class GroupPanel : Panel
    {
        public GroupPanel()
        {
            Items = new FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                WrapContents = false,
                Margin = Padding.Empty,
                BackColor = Color.Transparent
            };
            Caption = new Label { TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.FromArgb(62, 106, 170), BackColor = Color.Transparent };
            Launcher = new Button { Text = "↘", FlatStyle = FlatStyle.Flat, Font = new Font(FontFamily.GenericSansSerif, 6f), BackColor = Color.Transparent, TabStop = false };
            Launcher.FlatAppearance.BorderSize = 0;
            Controls.AddRange(new Control[] { Items, Caption, Launcher });
            Margin = new Padding(2, 2, 0, 2);
            BackColor = Color.Transparent;
            AutoSize = true;
            Items.SizeChanged += (s, e) => Size = GetPreferredSize(Size.Empty);
        }

        public FlowLayoutPanel Items { get; private set; }
        public Label Caption { get; private set; }
        public Button Launcher { get; private set; }

        public bool ShowLauncher
        {
            get { return _showLauncher; }
            set
            {
                Launcher.Visible = _showLauncher = value;
                Size = GetPreferredSize(Size.Empty);
                PerformLayout();
            }
        }

        private bool _showLauncher = true;

        public override Size GetPreferredSize(Size proposedSize)
        {
            int caption = TextRenderer.MeasureText(Caption.Text, Caption.Font).Width + (_showLauncher ? 20 : 4);
            return new Size(Math.Max(Items.PreferredSize.Width + 6, caption), RibbonLook.BodyHeight - 6);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            Items.Location = new Point(3, 1);
            Caption.Bounds = new Rectangle(0, Height - 18, Width - (_showLauncher ? 16 : 0), 18);
            Launcher.Bounds = new Rectangle(Width - 17, Height - 17, 16, 16);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(Pens.LightSteelBlue, Width - 1, 2, Width - 1, Height - 3);
        }
    }

    /// <summary>
    /// A group of a tab: its containers side by side above its caption.
    /// </summary>
    public class KryptonRibbonGroup : Component
    {
        private readonly GroupPanel _panel = new GroupPanel();
        private bool _showLauncher = true;
        private bool _visible = true;
        private string _textLine1 = "";
        private string _textLine2 = "";

        public KryptonRibbonGroup()
        {
            _panel.Launcher.Click += (s, e) => { if (DialogBoxLauncherClick != null) DialogBoxLauncherClick(this, EventArgs.Empty); };
            Items = new KryptonList<KryptonRibbonGroupContainer>(item => _panel.Items.Controls.Add(item.Control), item => _panel.Items.Controls.Remove(item.Control));
        }

        public event EventHandler DialogBoxLauncherClick;

        internal Control Control
        {
            get { return _panel; }
        }

        public KryptonList<KryptonRibbonGroupContainer> Items { get; private set; }

        public bool DialogBoxLauncher
        {
            get { return _showLauncher; }
            set { _panel.ShowLauncher = _showLauncher = value; }
        }

        public Image Image { get; set; }
        public object Tag { get; set; }
        public string KeyTip { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set { _panel.Visible = _visible = value; }
        }

        public string TextLine1
        {
            get { return _textLine1; }
            set
            {
                _textLine1 = value ?? "";
                UpdateCaption();
            }
        }

        public string TextLine2
        {
            get { return _textLine2; }
            set
            {
                _textLine2 = value ?? "";
                UpdateCaption();
            }
        }

        private void UpdateCaption()
        {
            _panel.Caption.Text = (_textLine1 + " " + _textLine2).Trim();
            _panel.Size = _panel.GetPreferredSize(Size.Empty);
        }
    }

    public class KryptonRibbonTab : Component
    {
        // Groups wider than the window scroll sideways.
        private readonly FlowLayoutPanel _page = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true, BackColor = Color.Transparent };
        private readonly RibbonButton _header = new RibbonButton { Margin = new Padding(1, 4, 1, 0), Padding = new Padding(6, 0, 6, 0) };
        private string _text = "";

        public KryptonRibbonTab()
        {
            Groups = new KryptonList<KryptonRibbonGroup>(group => _page.Controls.Add(group.Control), group => _page.Controls.Remove(group.Control));
            _header.Click += delegate { if (Ribbon != null) Ribbon.SelectedTab = this; };
            _header.DoubleClick += delegate { if (Ribbon != null) Ribbon.MinimizedMode = !Ribbon.MinimizedMode; };
        }

        internal Control Page
        {
            get { return _page; }
        }

        internal RibbonButton Header
        {
            get { return _header; }
        }

        public KryptonList<KryptonRibbonGroup> Groups { get; private set; }
        public object Tag { get; set; }
        public string KeyTip { get; set; }
        public KryptonRibbon Ribbon { get; internal set; }

        public string ContextName { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? "";
                _header.Text = _text;
            }
        }
    }

    public class KryptonRibbonContext : Component
    {
        public string ContextName { get; set; }
        public string ContextTitle { get; set; }
        public Color ContextColor { get; set; } = Color.Orange;
    }

    public class KryptonRibbonQATButton : Component
    {
        private readonly RibbonButton _button = new RibbonButton { MinimumSize = new Size(22, 22) };
        private KryptonCommand _command;
        private Image _image;
        private string _toolTipTitle;
        private string _toolTipBody;

        public KryptonRibbonQATButton()
        {
            _button.Click += delegate
            {
                if (Click != null) Click(this, EventArgs.Empty);
                if (_command != null) _command.PerformExecute();
            };
        }

        public event EventHandler Click;

        internal Control Control
        {
            get { return _button; }
        }

        public string Text { get; set; }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                UpdateLook();
            }
        }

        public KryptonCommand KryptonCommand
        {
            get { return _command; }
            set
            {
                _command = value;
                if (_command != null) _command.Changed += (s, e) => UpdateLook();
                UpdateLook();
            }
        }

        public string ToolTipTitle
        {
            get { return _toolTipTitle; }
            set
            {
                _toolTipTitle = value;
                RibbonLook.SetTip(_button, _toolTipTitle, _toolTipBody);
            }
        }

        public string ToolTipBody
        {
            get { return _toolTipBody; }
            set
            {
                _toolTipBody = value;
                RibbonLook.SetTip(_button, _toolTipTitle, _toolTipBody);
            }
        }

        private void UpdateLook()
        {
            _button.Image = _image ?? (_command != null ? _command.ImageSmall : null);
            _button.Enabled = _command == null || _command.Enabled;
        }
    }

    public class ButtonSpecAppMenu : Component
    {
        public event EventHandler Click;

        public string UniqueName { get; set; }
        public string Text { get; set; }

        internal void PerformClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }
    }

    public class KryptonRibbonRecentDoc : Component
    {
        public event EventHandler Click;

        public string Text { get; set; }
        public string ExtraText { get; set; }
        public object Tag { get; set; }

        internal void PerformClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }
    }

    public class RibbonStrings : ColorStrings
    {
        public string AppButtonKeyTip { get; set; }
        public string CustomizeQuickAccessToolbar { get; set; }
        public string Minimize { get; set; }
        public string RecentDocuments { get; set; } = "Documentos recientes";
        public string ShowAboveRibbon { get; set; }
        public string ShowBelowRibbon { get; set; }
        public string ShowQATAboveRibbon { get; set; }
        public string ShowQATBelowRibbon { get; set; }
    }

    /// <summary>
    /// The application button at the left of the ribbon and its menu.
    /// </summary>
    public class RibbonAppButton
    {
        private readonly Button _button;
        private Image _image;
        private string _text = "";

        internal RibbonAppButton(Button button)
        {
            _button = button;
            AppButtonMenuItems = new KryptonList<KryptonContextMenuItemBase>();
            AppButtonSpecs = new KryptonList<ButtonSpecAppMenu>();
            AppButtonRecentDocs = new KryptonList<KryptonRibbonRecentDoc>();
        }

        public KryptonList<KryptonContextMenuItemBase> AppButtonMenuItems { get; private set; }
        public KryptonList<ButtonSpecAppMenu> AppButtonSpecs { get; private set; }
        public KryptonList<KryptonRibbonRecentDoc> AppButtonRecentDocs { get; private set; }
        public Size AppButtonMinRecentSize { get; set; }

        public Image AppButtonImage
        {
            get { return _image; }
            set
            {
                _image = value;
                _button.Image = value == null ? null : new Bitmap(value, new Size(20, 20));
            }
        }

        public string AppButtonText
        {
            get { return _text; }
            set
            {
                _text = value ?? "";
                _button.Text = _text;
            }
        }

        public bool AppButtonVisible
        {
            get { return _visible; }
            set { _button.Visible = _visible = value; }
        }

        private bool _visible = true;
    }

    /// <summary>
    /// Header strip (application button, quick access buttons, tab headers, button specs) over the
    /// selected tab's groups.
    /// </summary>
    public class KryptonRibbon : Control, ISupportInitialize
    {
        private readonly Panel _body = new Panel { Dock = DockStyle.Fill };
        private readonly Panel _header = new Panel { Dock = DockStyle.Top, Height = RibbonLook.HeaderHeight };
        private readonly FlowLayoutPanel _tabs = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, BackColor = Color.Transparent };
        private readonly FlowLayoutPanel _qat = new FlowLayoutPanel { Dock = DockStyle.Left, AutoSize = true, WrapContents = false, BackColor = Color.Transparent };
        private readonly FlowLayoutPanel _specs = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, BackColor = Color.Transparent };
        private readonly Button _appButton = new Button { Dock = DockStyle.Left, AutoSize = true, Text = "", TextImageRelation = TextImageRelation.ImageBeforeText, FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(25, 121, 202), ForeColor = Color.White };
        private KryptonRibbonTab _selectedTab;
        private string _selectedContext = "";
        private bool _minimized;

        public KryptonRibbon()
        {
            Dock = DockStyle.Top;
            Height = RibbonLook.HeaderHeight + RibbonLook.BodyHeight + SystemInformation.HorizontalScrollBarHeight;
            _appButton.FlatAppearance.BorderSize = 0;
            _appButton.Click += delegate { ShowAppMenu(); };
            _header.Controls.Add(_tabs);
            _header.Controls.Add(_specs);
            _header.Controls.Add(_qat);
            _header.Controls.Add(_appButton);
            Controls.Add(_body);
            Controls.Add(_header);

            RibbonAppButton = new RibbonAppButton(_appButton);
            RibbonStrings = new RibbonStrings();
            RibbonContexts = new KryptonList<KryptonRibbonContext>(context => UpdateTabs());
            ButtonSpecs = new KryptonList<ButtonSpecAny>(spec => _specs.Controls.Add(spec.Button), spec => _specs.Controls.Remove(spec.Button));
            QATButtons = new KryptonList<Component>(button =>
            {
                var qat = button as KryptonRibbonQATButton;
                if (qat != null) _qat.Controls.Add(qat.Control);
            });
            RibbonTabs = new KryptonList<KryptonRibbonTab>(tab =>
            {
                tab.Ribbon = this;
                _tabs.Controls.Add(tab.Header);
                UpdateTabs();
            }, tab =>
            {
                tab.Ribbon = null;
                _tabs.Controls.Remove(tab.Header);
                UpdateTabs();
            });
            KryptonManager.PaletteChanged += (s, e) => UpdateColors();
            UpdateColors();
        }

        public event EventHandler SelectedTabChanged;
        public event CancelEventHandler AppButtonMenuOpening;

        public bool AllowButtonSpecToolTips { get; set; }
        public bool InDesignHelperMode { get; set; }
        public KryptonList<ButtonSpecAny> ButtonSpecs { get; private set; }
        public KryptonList<Component> QATButtons { get; private set; }
        public RibbonAppButton RibbonAppButton { get; private set; }
        public KryptonList<KryptonRibbonContext> RibbonContexts { get; private set; }
        public RibbonStrings RibbonStrings { get; private set; }
        public KryptonList<KryptonRibbonTab> RibbonTabs { get; private set; }

        /// <summary>
        /// Comma-separated names of the contexts whose tabs are shown; never null.
        /// </summary>
        public string SelectedContext
        {
            get { return _selectedContext; }
            set
            {
                _selectedContext = value ?? "";
                UpdateTabs();
            }
        }

        public KryptonRibbonTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (_selectedTab == value) return;
                _selectedTab = value;
                _body.SuspendLayout();
                _body.Controls.Clear();
                if (value != null) _body.Controls.Add(value.Page);
                _body.ResumeLayout(true);
                UpdateColors();
                if (SelectedTabChanged != null) SelectedTabChanged(this, EventArgs.Empty);
            }
        }

        public bool MinimizedMode
        {
            get { return _minimized; }
            set
            {
                _minimized = value;
                _body.Visible = !value;
                Height = RibbonLook.HeaderHeight + (value ? 0 : RibbonLook.BodyHeight + SystemInformation.HorizontalScrollBarHeight);
            }
        }

        private bool IsShown(KryptonRibbonTab tab)
        {
            if (string.IsNullOrEmpty(tab.ContextName)) return true;
            return _selectedContext.Split(',').Contains(tab.ContextName);
        }

        private void UpdateTabs()
        {
            foreach (KryptonRibbonTab tab in RibbonTabs)
            {
                tab.Header.Visible = IsShown(tab);
                KryptonRibbonContext context = RibbonContexts.FirstOrDefault(c => c.ContextName == tab.ContextName && !string.IsNullOrEmpty(c.ContextName));
                if (context != null)
                {
                    tab.Header.ForeColor = context.ContextColor.GetBrightness() > 0.6 ? Color.Black : context.ContextColor;
                    RibbonLook.SetTip(tab.Header, context.ContextTitle, null);
                }
            }
            // A hidden tab cannot stay selected.
            if (_selectedTab == null || !RibbonTabs.Contains(_selectedTab) || !IsShown(_selectedTab))
            {
                SelectedTab = RibbonTabs.FirstOrDefault(IsShown);
            }
        }

        private void UpdateColors()
        {
            Color back = KryptonManager.BackColor;
            _header.BackColor = ControlPaint.Dark(back, -0.2f);
            _body.BackColor = back;
            foreach (KryptonRibbonTab tab in RibbonTabs)
            {
                tab.Header.BackColor = tab == _selectedTab ? back : Color.Transparent;
            }
        }

        private void ShowAppMenu()
        {
            var e = new CancelEventArgs();
            if (AppButtonMenuOpening != null) AppButtonMenuOpening(this, e);
            if (e.Cancel) return;

            var menu = new ContextMenuStrip();
            KryptonContextMenuItemBase.Fill(menu.Items, RibbonAppButton.AppButtonMenuItems, menu);
            if (RibbonAppButton.AppButtonRecentDocs.Count > 0)
            {
                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(new ToolStripLabel(RibbonStrings.RecentDocuments ?? "Documentos recientes") { Font = new Font(menu.Font, FontStyle.Bold) });
                foreach (KryptonRibbonRecentDoc doc in RibbonAppButton.AppButtonRecentDocs)
                {
                    KryptonRibbonRecentDoc d = doc;
                    menu.Items.Add(doc.Text, null, delegate { d.PerformClick(); });
                }
            }
            if (RibbonAppButton.AppButtonSpecs.Count > 0) menu.Items.Add(new ToolStripSeparator());
            foreach (ButtonSpecAppMenu spec in RibbonAppButton.AppButtonSpecs)
            {
                ButtonSpecAppMenu s = spec;
                menu.Items.Add(spec.Text, null, delegate { s.PerformClick(); });
            }
            menu.Show(_appButton, new Point(0, _appButton.Height));
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }
    }
}
