/*
 * Fills a ribbon combo box with font families and owner-draws each list entry in its own family.
 * While the list is open, the entry under the mouse is reported through HoverItem; _hovered keeps
 * one entry from being reported twice in a row and is reset when the list closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Ribbon
{
    public class FontComboBoxHoverEventArgs : EventArgs
    {
        public FontComboBoxHoverEventArgs(FontFamily family)
        {
            Family = family;
        }

        public FontFamily Family { get; private set; }
    }

    /// <summary>
    /// Ribbon combo box listing the installed font families, each drawn in its own font, and
    /// telling which one of the open list is under the mouse (live preview).
    /// </summary>
    public class KryptonRibbonGroupFontComboBox : KryptonRibbonGroupComboBox
    {
        private int _hovered = -1;

        public KryptonRibbonGroupFontComboBox()
        {
            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBox.ItemHeight = 18;
            ComboBox.DrawItem += DrawItem;
            ComboBox.DropDownClosed += (sender, e) => _hovered = -1;
            // Only families with a regular style are listed, since DrawItem builds a regular Font
            // from each and the Font constructor throws for a family without that style.
            Items.AddRange(FontFamily.Families.Where(f => f.IsStyleAvailable(FontStyle.Regular)).Cast<object>().ToArray());
        }

        public event EventHandler<FontComboBoxHoverEventArgs> HoverItem;

        private void DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;

            var family = (FontFamily)ComboBox.Items[e.Index];
            bool inList = (e.State & DrawItemState.ComboBoxEdit) == 0;
            // The edit portion uses the control's own font, and using accepts the null that stands
            // for it here.
            using (var font = inList ? new Font(family, 10f) : null)
            {
                TextRenderer.DrawText(e.Graphics, family.Name, font ?? e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();

            // Reporting only a changed index keeps repeated repaints of the same highlighted item
            // from raising HoverItem again.
            if (ComboBox.DroppedDown && inList && (e.State & DrawItemState.Selected) != 0 && e.Index != _hovered)
            {
                _hovered = e.Index;
                if (HoverItem != null)
                    HoverItem(this, new FontComboBoxHoverEventArgs(family));
            }
        }
    }
}
