using System.Collections.Generic;
using ComponentFactory.Krypton.Toolkit;

namespace Chuletas.UI
{
    /// <summary>Click on the menu item of a value.</summary>
    internal delegate void KryptonMenuItemHandler<T>(KryptonContextMenuItem sender, T value);

    internal static partial class UIHelpers
    {
        /// <summary>
        /// One checkable item per value (text from ToString(), value in Tag), after an item for
        /// null labelled nullElementText when that is given; the selected value is checked.
        /// </summary>
        public static KryptonContextMenuItems CreateKryptonMenuItems<T>(IEnumerable<T> values, KryptonMenuItemHandler<T> onClick, T selected, string nullElementText)
        {
            var items = new KryptonContextMenuItems();
            if (nullElementText != null)
                items.Items.Add(CreateKryptonMenuItem(nullElementText, default(T), onClick, selected));
            foreach (T value in values)
                items.Items.Add(CreateKryptonMenuItem(value.ToString(), value, onClick, selected));
            return items;
        }

        private static KryptonContextMenuItem CreateKryptonMenuItem<T>(string text, T value, KryptonMenuItemHandler<T> onClick, T selected)
        {
            var item = new KryptonContextMenuItem { Text = text, Tag = value, Checked = Equals(value, selected) };
            item.Click += delegate { onClick(item, value); };
            return item;
        }

        /// <summary>Checks the items (in blocks too) whose value equals value, and unchecks the rest.</summary>
        public static void SelectMenuItem<T>(IEnumerable<KryptonContextMenuItemBase> items, T value)
        {
            if (items == null)
                return;
            foreach (KryptonContextMenuItemBase item in items)
            {
                var block = item as KryptonContextMenuItems;
                var menuItem = item as KryptonContextMenuItem;
                if (block != null)
                    SelectMenuItem(block.Items, value);
                else if (menuItem != null)
                    menuItem.Checked = Equals(menuItem.Tag, value);
            }
        }
    }
}
