// Stand-in replacement for the Krypton toolkit written for this project: forms, manager, messages, commands and button specs.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// List that tells its owner about every item added or removed.
    /// </summary>
    public class KryptonList<T> : Collection<T>
    {
        private readonly Action<T> _added;
        private readonly Action<T> _removed;

        public KryptonList(Action<T> added = null, Action<T> removed = null)
        {
            _added = added;
            _removed = removed;
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (_added != null) _added(item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            if (_removed != null) _removed(item);
        }

        protected override void ClearItems()
        {
            var old = new List<T>(this);
            base.ClearItems();
            if (_removed != null) old.ForEach(_removed);
        }
    }

    /// <summary>
    /// A plain Form in this stub: it keeps the standard Windows frame, whereas Krypton's
    /// KryptonForm paints its own caption and border from the global palette. CustomCaptionArea is
    /// only stored here, and nothing reads it.
    /// </summary>
    public class KryptonForm : Form
    {
        public Rectangle CustomCaptionArea { get; set; }
    }

    public enum PaletteModeManager
    {
        ProfessionalSystem,
        ProfessionalOffice2003,
        Office2007Blue,
        Office2007Silver,
        Office2007Black,
        Office2010Blue,
        Office2010Silver,
        Office2010Black,
        Custom
    }

    /// <summary>
    /// Holds the palette chosen for the whole program; ribbons take their colours from it.
    /// </summary>
    public class KryptonManager : Component
    {
        private static PaletteModeManager _mode = PaletteModeManager.Office2007Blue;

        internal static event EventHandler PaletteChanged;

        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }

        public PaletteModeManager GlobalPaletteMode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                if (PaletteChanged != null) PaletteChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Each palette mode maps to one fixed back colour in this stub, where Krypton supplies a
        /// whole palette per mode. Custom falls to the default branch, so it gets the same colour
        /// as the two blue modes.
        /// </summary>
        internal static Color BackColor
        {
            get
            {
                switch (_mode)
                {
                    case PaletteModeManager.Office2007Silver:
                    case PaletteModeManager.Office2010Silver:
                        return Color.FromArgb(221, 224, 230);
                    case PaletteModeManager.Office2007Black:
                    case PaletteModeManager.Office2010Black:
                        return Color.FromArgb(150, 150, 150);
                    case PaletteModeManager.ProfessionalSystem:
                    case PaletteModeManager.ProfessionalOffice2003:
                        return SystemColors.Control;
                    default:
                        return Color.FromArgb(208, 223, 240);
                }
            }
        }
    }

    public class GlobalStrings
    {
        public static readonly GlobalStrings Strings = new GlobalStrings();

        /// <summary>
        /// These captions default to Spanish words in this stub, whereas Krypton's GlobalStrings
        /// default to English captions.
        /// </summary>
        public string Abort { get; set; } = "Abortar";
        public string Cancel { get; set; } = "Cancelar";
        public string Close { get; set; } = "Cerrar";
        public string Ignore { get; set; } = "Ignorar";
        public string No { get; set; } = "No";
        public string OK { get; set; } = "Aceptar";
        public string Retry { get; set; } = "Reintentar";
        public string Yes { get; set; } = "Sí";
    }

    /// <summary>
    /// A small modal dialog: icon, texts, an optional link and a row of buttons.
    /// </summary>
    internal class MessageDialog : Form
    {
        private readonly FlowLayoutPanel _buttons;
        private readonly TableLayoutPanel _body;
        private int _row;

        public MessageDialog(string caption, MessageBoxIcon icon)
        {
            Text = caption ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(10);

            _body = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
            Image image = IconImage(icon);
            if (image != null)
            {
                _body.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
            }
            _buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft };
            Controls.Add(_body);
            Controls.Add(_buttons);
        }

        private static Image IconImage(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                default: return null;
            }
        }

        public Label AddText(string text, bool bold = false)
        {
            if (string.IsNullOrEmpty(text)) return null;
            var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(6) };
            if (bold) label.Font = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold);
            _body.Controls.Add(label, 1, _row++);
            return label;
        }

        public void AddControl(Control control)
        {
            _body.Controls.Add(control, 1, _row++);
        }

        public void AddLink(string text, MessageBoxIcon icon, EventHandler clicked)
        {
            if (string.IsNullOrEmpty(text)) return;
            var link = new LinkLabel { Text = text, AutoSize = true, Margin = new Padding(6) };
            link.LinkClicked += (s, e) => { if (clicked != null) clicked(this, EventArgs.Empty); };
            _body.Controls.Add(link, 1, _row++);
        }

        public void AddButton(string text, DialogResult result, bool isDefault = false)
        {
            var button = new Button { Text = text, DialogResult = result, AutoSize = true, MinimumSize = new Size(75, 0) };
            _buttons.Controls.Add(button);
            if (isDefault || AcceptButton == null) AcceptButton = button;
            if (result == DialogResult.Cancel || result == DialogResult.No && CancelButton == null) CancelButton = button;
        }

        public void AddButtons(MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            var list = new List<DialogResult>();
            switch (buttons)
            {
                case MessageBoxButtons.OK: list.Add(DialogResult.OK); break;
                case MessageBoxButtons.OKCancel: list.AddRange(new[] { DialogResult.OK, DialogResult.Cancel }); break;
                case MessageBoxButtons.YesNo: list.AddRange(new[] { DialogResult.Yes, DialogResult.No }); break;
                case MessageBoxButtons.YesNoCancel: list.AddRange(new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }); break;
                case MessageBoxButtons.RetryCancel: list.AddRange(new[] { DialogResult.Retry, DialogResult.Cancel }); break;
                case MessageBoxButtons.AbortRetryIgnore: list.AddRange(new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }); break;
            }
            int defaultIndex = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            // The flow runs right to left, so the buttons are added last first.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                AddButton(Caption(list[i]), list[i], i == Math.Min(defaultIndex, list.Count - 1));
            }
        }

        public static string Caption(DialogResult result)
        {
            var s = GlobalStrings.Strings;
            switch (result)
            {
                case DialogResult.Abort: return s.Abort;
                case DialogResult.Cancel: return s.Cancel;
                case DialogResult.Ignore: return s.Ignore;
                case DialogResult.No: return s.No;
                case DialogResult.Retry: return s.Retry;
                case DialogResult.Yes: return s.Yes;
                default: return s.OK;
            }
        }
    }

    /// <summary>
    /// The box is built from plain WinForms controls through MessageDialog, so it ignores the
    /// global palette, unlike Krypton's message box, which draws with it.
    /// </summary>
    public static class KryptonMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(null, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(null, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        private static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (var dialog = new MessageDialog(caption, icon))
            {
                dialog.AddText(text);
                dialog.AddButtons(buttons, defaultButton);
                if (owner == null) dialog.StartPosition = FormStartPosition.CenterScreen;
                DialogResult result = dialog.ShowDialog(owner);
                // Closing the box with its close button answers Cancel only when that is a choice.
                if (result == DialogResult.Cancel && buttons == MessageBoxButtons.YesNo) return DialogResult.No;
                return result;
            }
        }
    }

    /// <summary>
    /// This stub has only three button flags, while Krypton's TaskDialogButtons also offers Cancel,
    /// Retry and Close.
    /// </summary>
    [Flags]
    public enum TaskDialogButtons
    {
        None = 0,
        OK = 1,
        Yes = 2,
        No = 4
    }

    public class KryptonTaskDialog : Component
    {
        public string WindowTitle { get; set; }
        public string MainInstruction { get; set; }
        public string Content { get; set; }
        public string FooterText { get; set; }
        public string FooterHyperlink { get; set; }
        /// <summary>
        /// ShowDialog hands this icon to AddLink, which ignores its icon argument. So no footer
        /// icon is shown in this stub, unlike Krypton's task dialog, which shows it in the footer.
        /// </summary>
        public MessageBoxIcon FooterIcon { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public bool AllowDialogClose { get; set; } = true;
        public TaskDialogButtons CommonButtons { get; set; } = TaskDialogButtons.OK;

        public event EventHandler FooterHyperlinkClicked;

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var dialog = new MessageDialog(WindowTitle, Icon))
            {
                dialog.AddText(MainInstruction, true);
                dialog.AddText(Content);
                dialog.AddText(FooterText);
                dialog.AddLink(FooterHyperlink, FooterIcon, (s, e) => { if (FooterHyperlinkClicked != null) FooterHyperlinkClicked(this, e); });
                dialog.ControlBox = AllowDialogClose;
                // The flow runs right to left, so the buttons are added last first.
                var order = new[] { TaskDialogButtons.No, TaskDialogButtons.Yes, TaskDialogButtons.OK };
                var results = new[] { DialogResult.No, DialogResult.Yes, DialogResult.OK };
                int first = Array.FindLastIndex(order, b => (CommonButtons & b) != 0);
                for (int i = 0; i < order.Length; i++)
                {
                    if ((CommonButtons & order[i]) != 0)
                    {
                        dialog.AddButton(MessageDialog.Caption(results[i]), results[i], i == first);
                    }
                }
                if (owner == null) dialog.StartPosition = FormStartPosition.CenterScreen;
                if (!AllowDialogClose)
                {
                    // Without a close box only the dialog's buttons may end it.
                    dialog.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing && dialog.DialogResult == DialogResult.None) e.Cancel = true; };
                }
                return dialog.ShowDialog(owner);
            }
        }
    }

    public static class KryptonInputBox
    {
        public static string Show(string prompt, string caption)
        {
            using (var dialog = new MessageDialog(caption, MessageBoxIcon.None))
            {
                dialog.AddText(prompt);
                var box = new TextBox { Width = 300, Margin = new Padding(6) };
                dialog.AddControl(box);
                dialog.AddButton(GlobalStrings.Strings.Cancel, DialogResult.Cancel);
                dialog.AddButton(GlobalStrings.Strings.OK, DialogResult.OK, true);
                dialog.StartPosition = FormStartPosition.CenterScreen;
                return dialog.ShowDialog() == DialogResult.OK ? box.Text : "";
            }
        }
    }

    public class ColorEventArgs : EventArgs
    {
        public ColorEventArgs(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    /// <summary>
    /// An action shared by several buttons: they raise its Execute and follow its Enabled state.
    /// </summary>
    public class KryptonCommand : Component
    {
        private bool _enabled = true;

        internal event EventHandler Changed;

        public event EventHandler Execute;

        private string _text;
        private string _textLine1;
        private Image _imageSmall;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnChanged();
            }
        }

        public string TextLine1
        {
            get { return _textLine1; }
            set
            {
                _textLine1 = value;
                OnChanged();
            }
        }

        public Image ImageSmall
        {
            get { return _imageSmall; }
            set
            {
                _imageSmall = value;
                OnChanged();
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                OnChanged();
            }
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        internal void PerformExecute()
        {
            if (_enabled && Execute != null) Execute(this, EventArgs.Empty);
        }
    }

    public enum ButtonEnabled
    {
        Container,
        True,
        False
    }

    /// <summary>
    /// A small button placed on a host control (ribbon caption bar, text or combo box).
    /// </summary>
    public class ButtonSpecAny : Component
    {
        private ButtonEnabled _enabled = ButtonEnabled.Container;
        private bool _visible = true;

        internal Button Button { get; private set; }

        /// <summary>
        /// Each spec owns a real WinForms Button in this stub and is added as a child or sibling
        /// control, whereas Krypton draws button specs inside the host control's own view.
        /// </summary>
        public ButtonSpecAny()
        {
            Button = new Button { Size = new Size(22, 20), FlatStyle = FlatStyle.Flat, Margin = new Padding(1), Cursor = Cursors.Hand };
            Button.FlatAppearance.BorderSize = 0;
            Button.Click += (s, e) => PerformClick();
        }

        public event EventHandler Click;

        public string UniqueName { get; set; }

        public string Text
        {
            get { return Button.Text; }
            set { Button.Text = value; }
        }

        public string ToolTipTitle { get; set; }

        public Image Image
        {
            get { return Button.Image; }
            set { Button.Image = value; }
        }

        public ButtonEnabled Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                // ButtonEnabled.Container simply enables the button in this stub. In Krypton it
                // makes the spec follow its host control's enabled state.
                Button.Enabled = value != ButtonEnabled.False;
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Button.Visible = value;
            }
        }

        public void PerformClick()
        {
            if (_enabled != ButtonEnabled.False && Click != null) Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Puts the specs' buttons at the right edge of a host control.
        /// </summary>
        internal static KryptonList<ButtonSpecAny> Host(Control host)
        {
            return new KryptonList<ButtonSpecAny>(spec =>
            {
                spec.Button.Dock = DockStyle.Right;
                spec.Button.Width = 22;
                host.Controls.Add(spec.Button);
            }, spec => host.Controls.Remove(spec.Button));
        }

        /// <summary>
        /// Text boxes cannot hold child controls, so the specs' buttons go on the box's parent,
        /// over the box's right edge, and follow the box when it moves.
        /// </summary>
        internal static KryptonList<ButtonSpecAny> HostOver(TextBoxBase box)
        {
            KryptonList<ButtonSpecAny> specs = null;
            Action place = () =>
            {
                int x = box.Right - 1;
                for (int i = specs.Count - 1; i >= 0; i--)
                {
                    Button button = specs[i].Button;
                    x -= button.Width;
                    button.SetBounds(x, box.Top + 1, button.Width, box.Height - 2);
                    if (box.Parent != null && button.Parent != box.Parent) box.Parent.Controls.Add(button);
                    button.BringToFront();
                }
            };
            specs = new KryptonList<ButtonSpecAny>(spec => place(), spec =>
            {
                if (spec.Button.Parent != null) spec.Button.Parent.Controls.Remove(spec.Button);
            });
            box.ParentChanged += (s, e) => place();
            box.LocationChanged += (s, e) => place();
            box.SizeChanged += (s, e) => place();
            return specs;
        }
    }
}
