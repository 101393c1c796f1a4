// Stand-in replacement for the Krypton toolkit written for this project: context menus, shown as a WinForms ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A menu described by its items; each showing builds a fresh ContextMenuStrip from them.
    /// </summary>
    public class KryptonContextMenu : Component
    {
        private ContextMenuStrip _strip;

        public KryptonContextMenu()
        {
            Items = new KryptonList<KryptonContextMenuItemBase>();
        }

        public event CancelEventHandler Opening;

        public KryptonList<KryptonContextMenuItemBase> Items { get; private set; }

        /// <summary>
        /// Shows the menu at a point of the control; false when an Opening handler cancelled it.
        /// </summary>
        public bool Show(Control control, Point location)
        {
            // The point is taken relative to the control, unlike Krypton's Show, which takes a
            // point on the screen.
            var e = new CancelEventArgs();
            OnOpening(e);
            if (e.Cancel) return false;

            if (_strip != null) _strip.Dispose();
            _strip = new ContextMenuStrip();
            KryptonContextMenuItemBase.Fill(_strip.Items, Items, _strip);
            _strip.Closed += (s, a) => OnClosed(a);
            _strip.Show(control, location);
            return true;
        }

        protected virtual void OnOpening(CancelEventArgs e)
        {
            if (Opening != null) Opening(this, e);
        }

        /// <summary>
        /// Does nothing, and the class has no Closed event, unlike Krypton's KryptonContextMenu,
        /// which raises Closed when the menu shuts.
        /// </summary>
        protected virtual void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
        }
    }

    public abstract class KryptonContextMenuItemBase : Component
    {
        public object Tag { get; set; }

        internal abstract void AddTo(ToolStripItemCollection target, ToolStrip root);

        internal static void Fill(ToolStripItemCollection target, IEnumerable<KryptonContextMenuItemBase> items, ToolStrip root)
        {
            foreach (KryptonContextMenuItemBase item in items)
            {
                item.AddTo(target, root);
            }
        }
    }

    /// <summary>
    /// A block of items shown one after another.
    /// </summary>
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItems()
        {
            Items = new KryptonList<KryptonContextMenuItemBase>();
        }

        public KryptonContextMenuItems(KryptonContextMenuItemBase[] items) : this()
        {
            Items.AddRange(items);
        }

        public KryptonList<KryptonContextMenuItemBase> Items { get; private set; }
        public bool ImageColumn { get; set; } = true;
        public bool StandardStyle { get; set; } = true;

        internal override void AddTo(ToolStripItemCollection target, ToolStrip root)
        {
            int first = target.Count;
            Fill(target, Items, root);
            if (!ImageColumn)
            {
                for (int i = first; i < target.Count; i++)
                {
                    target[i].DisplayStyle = ToolStripItemDisplayStyle.Text;
                }
            }
        }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public KryptonContextMenuItem()
        {
            Items = new KryptonList<KryptonContextMenuItemBase>();
            Visible = true;
        }

        public KryptonContextMenuItem(string text, EventHandler click) : this()
        {
            Text = text;
            if (click != null) Click += click;
        }

        public event EventHandler Click;

        public string Text { get; set; }
        public string ExtraText { get; set; }
        public Image Image { get; set; }
        public KryptonList<KryptonContextMenuItemBase> Items { get; private set; }
        public bool SplitSubMenu { get; set; }
        public bool Visible { get; set; }
        public bool CheckOnClick { get; set; }
        public bool Checked { get; set; }

        internal override void AddTo(ToolStripItemCollection target, ToolStrip root)
        {
            var item = new ToolStripMenuItem(Text, Image) { Checked = Checked, Available = Visible };
            if (!string.IsNullOrEmpty(ExtraText)) item.ShortcutKeyDisplayString = ExtraText;
            Fill(item.DropDownItems, Items, root);
            item.Click += delegate
            {
                if (item.HasDropDownItems && !SplitSubMenu) return;
                if (CheckOnClick) Checked = !Checked;
                if (item.HasDropDownItems)
                {
                    // The item itself was chosen, not its sub-menu.
                    var dropDown = root as ToolStripDropDown;
                    if (dropDown != null) dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
                }
                if (Click != null) Click(this, EventArgs.Empty);
            };
            target.Add(item);
        }
    }

    public class KryptonContextMenuHeading : KryptonContextMenuItemBase
    {
        public KryptonContextMenuHeading()
        {
        }

        public KryptonContextMenuHeading(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public string ExtraText { get; set; }

        /// <summary>
        /// Drawn with fixed colours here, unlike Krypton, which takes a heading's colours from its
        /// palette.
        /// </summary>
        internal override void AddTo(ToolStripItemCollection target, ToolStrip root)
        {
            target.Add(new ToolStripLabel(Text)
            {
                Font = new Font(root.Font, FontStyle.Bold),
                BackColor = Color.FromArgb(221, 231, 238),
                ForeColor = Color.FromArgb(30, 57, 91)
            });
        }
    }

    public class KryptonContextMenuSeparator : KryptonContextMenuItemBase
    {
        internal override void AddTo(ToolStripItemCollection target, ToolStrip root)
        {
            target.Add(new ToolStripSeparator());
        }
    }

    public class KryptonContextMenuColorColumns : KryptonContextMenuItemBase
    {
        private Color _color = Color.Empty;

        public event EventHandler<ColorEventArgs> SelectedColorChanged;

        public Color SelectedColor
        {
            get { return _color; }
            set
            {
                if (_color == value) return;
                _color = value;
                if (SelectedColorChanged != null) SelectedColorChanged(this, new ColorEventArgs(value));
            }
        }

        /// <summary>
        /// Lists ColorChooser.Standard as named menu entries, one per colour, unlike Krypton, which
        /// draws a grid of colour blocks.
        /// </summary>
        internal override void AddTo(ToolStripItemCollection target, ToolStrip root)
        {
            foreach (Color color in ColorChooser.Standard)
            {
                Color c = color;
                var item = new ToolStripMenuItem(color.Name, ColorChooser.Swatch(color)) { Checked = color.ToArgb() == _color.ToArgb() };
                item.Click += delegate { SelectedColor = c; };
                target.Add(item);
            }
        }
    }

    /// <summary>
    /// A choice among a range of an image list's pictures.
    /// </summary>
    public class KryptonContextMenuImageSelect : KryptonContextMenuItemBase
    {
        private int _selected = -1;

        public event EventHandler SelectedIndexChanged;

        public ImageList ImageList { get; set; }
        public int ImageIndexStart { get; set; }
        public int ImageIndexEnd { get; set; }
        public int LineItems { get; set; }

        public int SelectedIndex
        {
            get { return _selected; }
            set
            {
                _selected = value;
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// LineItems is ignored here, so each picture becomes its own menu entry in one column,
        /// unlike Krypton, which lays LineItems pictures on each line.
        /// </summary>
        internal override void AddTo(ToolStripItemCollection target, ToolStrip root)
        {
            if (ImageList == null) return;
            int last = Math.Min(ImageIndexEnd, ImageList.Images.Count - 1);
            for (int i = Math.Max(0, ImageIndexStart); i <= last; i++)
            {
                int index = i;
                var item = new ToolStripMenuItem(ImageList.Images.Keys[i], ImageList.Images[i])
                {
                    Checked = i == _selected,
                    ImageScaling = ToolStripItemImageScaling.None,
                    DisplayStyle = ToolStripItemDisplayStyle.Image
                };
                item.Click += delegate { SelectedIndex = index; };
                target.Add(item);
            }
        }
    }
}
