using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Ribbon
{
    public class ComboBoxHoverEventArgs : EventArgs
    {
        public ComboBoxHoverEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }

    /// <summary>
    /// Ribbon combo box that tells which item of its open list is under the mouse (live preview).
    /// </summary>
    public class KryptonRibbonGroupComboBoxEx : KryptonRibbonGroupComboBox
    {
        private int _hovered = -1;

        public KryptonRibbonGroupComboBoxEx()
        {
            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBox.DrawItem += DrawItem;
            ComboBox.DropDownClosed += (sender, e) => _hovered = -1;
        }

        public event EventHandler<ComboBoxHoverEventArgs> HoverItem;

        /// <summary>
        /// The open list draws its highlighted item as selected; that item is the hovered one.
        /// </summary>
        private void DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;

            object item = ComboBox.Items[e.Index];
            TextRenderer.DrawText(e.Graphics, ComboBox.GetItemText(item), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();

            bool inList = (e.State & DrawItemState.ComboBoxEdit) == 0;
            if (ComboBox.DroppedDown && inList && (e.State & DrawItemState.Selected) != 0 && e.Index != _hovered)
            {
                _hovered = e.Index;
                if (HoverItem != null)
                    HoverItem(this, new ComboBoxHoverEventArgs(item));
            }
        }
    }
}
