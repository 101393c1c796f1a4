using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
using ComponentFactory.Krypton.Toolkit;

namespace Chuletas.UI
{
    /// <summary>Click on (or creation of) the WinForms menu item of a value.</summary>
    internal delegate void MenuItemHandler<T>(ToolStripMenuItem sender, T value);

    /// <summary>Opening of a file of the recent documents list.</summary>
    internal delegate void LoadRecentDocumentHandler(string path);

    internal static partial class UIHelpers
    {
        /// <summary>
        /// A menu with a heading (when given) and one checkable item per value; the selected value
        /// is checked.
        /// </summary>
        public static KryptonContextMenu CreateKryptonMenu<T>(IEnumerable<T> items, KryptonMenuItemHandler<T> onClick, T selected = default(T), string heading = null)
        {
            KryptonContextMenuItems menuItems = CreateKryptonMenuItems(items, onClick, selected, null);
            if (heading != null)
                menuItems.Items.Insert(0, new KryptonContextMenuHeading(heading));
            var menu = new KryptonContextMenu();
            menu.Items.Add(menuItems);
            return menu;
        }

        /// <summary>
        /// A WinForms menu: an item for null labelled nullElementText (when given), then one
        /// checkable item per value. onItemCreated runs for every item as it is made.
        /// </summary>
        public static ContextMenuStrip CreateMenu<T>(IEnumerable<T> items, MenuItemHandler<T> onItemCreated, MenuItemHandler<T> onClick, T selected, string nullElementText)
        {
            var menu = new ContextMenuStrip();
            if (nullElementText != null)
                menu.Items.Add(CreateMenuItem(nullElementText, default(T), onItemCreated, onClick, selected));
            foreach (T value in items)
                menu.Items.Add(CreateMenuItem(value.ToString(), value, onItemCreated, onClick, selected));
            return menu;
        }

        private static ToolStripMenuItem CreateMenuItem<T>(string text, T value, MenuItemHandler<T> onItemCreated, MenuItemHandler<T> onClick, T selected)
        {
            var item = new ToolStripMenuItem(text) { Tag = value, Checked = Equals(value, selected) };
            item.Click += delegate { onClick(item, value); };
            if (onItemCreated != null)
                onItemCreated(item, value);
            return item;
        }

        /// <summary>Checks the items of the menu whose value equals value; a null menu is ignored.</summary>
        public static void SelectMenuItem<T>(KryptonContextMenu menu, T value)
        {
            if (menu != null)
                SelectMenuItem(menu.Items, value);
        }

        /// <summary>Checks the items of the menu whose value equals value; a null menu is ignored.</summary>
        public static void SelectMenuItem<T>(ContextMenuStrip menu, T value)
        {
            if (menu == null)
                return;
            foreach (ToolStripItem item in menu.Items)
            {
                var menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                    menuItem.Checked = Equals(menuItem.Tag, value);
            }
        }

        /// <summary>
        /// Selects the item in the combo box, or nothing when the item is null or not listed.
        /// </summary>
        public static void SelectComboBoxItem<T>(ComboBox comboBox, T item) where T : class
        {
            comboBox.SelectedIndex = item == null ? -1 : comboBox.Items.IndexOf(item);
        }

        /// <summary>The same for a combo box of the ribbon.</summary>
        public static void SelectComboBoxItem<T>(KryptonRibbonGroupComboBox comboBox, T item) where T : class
        {
            SelectComboBoxItem(comboBox.ComboBox, item);
        }

        /// <summary>
        /// Enables or disables every item inside the group's containers; the containers stay
        /// enabled, so that one item can be enabled again on its own.
        /// </summary>
        public static void SetRibbonGroupEnabled(KryptonRibbonGroup group, bool enabled)
        {
            foreach (KryptonRibbonGroupContainer container in group.Items)
                SetEnabled(container, enabled);
        }

        private static void SetEnabled(KryptonRibbonGroupItem item, bool enabled)
        {
            IEnumerable<KryptonRibbonGroupItem> children = item is KryptonRibbonGroupTriple ? ((KryptonRibbonGroupTriple)item).Items
                : item is KryptonRibbonGroupLines ? ((KryptonRibbonGroupLines)item).Items
                : item is KryptonRibbonGroupCluster ? ((KryptonRibbonGroupCluster)item).Items : null;
            if (children == null)
                item.Enabled = enabled;
            else
            {
                foreach (KryptonRibbonGroupItem child in children)
                    SetEnabled(child, enabled);
            }
        }
    }
}
