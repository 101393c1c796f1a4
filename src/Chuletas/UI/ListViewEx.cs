using System;
using System.Drawing;
using System.Windows.Forms;

namespace Chuletas.UI
{
    internal delegate void SubItemEventHandler(object sender, SubItemEventArgs e);

    internal delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);

    internal class SubItemEventArgs : EventArgs
    {
        public SubItemEventArgs(ListViewItem item, int subItem)
        {
            Item = item;
            SubItem = subItem;
        }

        public ListViewItem Item { get; private set; }

        public int SubItem { get; private set; }
    }

    internal class SubItemEndEditingEventArgs : SubItemEventArgs
    {
        public SubItemEndEditingEventArgs(ListViewItem item, int subItem, string displayText, bool cancel)
            : base(item, subItem)
        {
            DisplayText = displayText;
            Cancel = cancel;
        }

        public string DisplayText { get; set; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// A details ListView whose cells are edited in place: a click on a cell raises SubItemClicked,
    /// StartEditing lays an editor control over the cell, and Enter or leaving the editor writes
    /// its text back (Esc cancels).
    /// </summary>
    internal class ListViewEx : ListView
    {
        private Control _editor;
        private ListViewItem _item;
        private int _subItem;

        public bool DoubleClickActivation { get; set; }

        public event SubItemEventHandler SubItemClicked;

        public event SubItemEndEditingEventHandler SubItemEndEditing;

        public event SubItemEndEditingEventHandler SubItemEdited;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!DoubleClickActivation)
                ClickCell(e.Location);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (DoubleClickActivation)
                ClickCell(e.Location);
        }

        private void ClickCell(Point location)
        {
            ListViewHitTestInfo hit = HitTest(location);
            if (hit.Item == null || hit.SubItem == null || SubItemClicked == null)
                return;
            SubItemClicked(this, new SubItemEventArgs(hit.Item, hit.Item.SubItems.IndexOf(hit.SubItem)));
        }

        public void StartEditing(Control editor, ListViewItem item, int subItem)
        {
            // An edit still open is dropped: accepting it would tell the subscribers again, and a
            // subscriber that reopens a rejected cell would be told of it without end.
            EndEditing(false);
            _editor = editor;
            _item = item;
            _subItem = subItem;

            // The first sub-item's bounds span the whole row, so its cell ends where column 1 starts.
            Rectangle cell = item.SubItems[subItem].Bounds;
            if (subItem == 0 && Columns.Count > 1)
                cell.Width = Columns[0].Width;
            // Laid on the list's parent: Mono keeps the list's own children under its item area.
            editor.Parent = Parent;
            editor.Bounds = Parent.RectangleToClient(RectangleToScreen(cell));
            if (!(editor is ButtonBase))
                editor.Text = item.SubItems[subItem].Text;
            editor.Leave += EditorLeave;
            editor.KeyPress += EditorKeyPress;
            editor.Visible = true;
            editor.BringToFront();
            editor.Focus();
        }

        private void EditorLeave(object sender, EventArgs e)
        {
            EndEditing(true);
        }

        private void EditorKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return || e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
                EndEditing(e.KeyChar == (char)Keys.Return);
            }
        }

        /// <summary>Hides the editor; when accepted, writes its text to the cell and tells the subscribers.</summary>
        public void EndEditing(bool accept)
        {
            if (_editor == null)
                return;
            Control editor = _editor;
            _editor = null;
            editor.Leave -= EditorLeave;
            editor.KeyPress -= EditorKeyPress;
            editor.Visible = false;
            if (!accept)
                return;

            var args = new SubItemEndEditingEventArgs(_item, _subItem, editor is ButtonBase ? _item.SubItems[_subItem].Text : editor.Text, false);
            if (SubItemEndEditing != null)
                SubItemEndEditing(this, args);
            if (args.Cancel)
                return;
            _item.SubItems[_subItem].Text = args.DisplayText;
            if (SubItemEdited != null)
                SubItemEdited(this, args);
        }
    }
}
