using System.Windows.Forms;

namespace Chuletas.UI
{
    /// <summary>
    /// Small helpers of the program's forms.
    /// </summary>
    internal static partial class UIHelpers
    {
        /// <summary>
        /// Selects the item in the combo box, or nothing when the item is null or not listed.
        /// </summary>
        public static void SelectComboBoxItem<T>(ComboBox comboBox, T item) where T : class
        {
            comboBox.SelectedIndex = item == null ? -1 : comboBox.Items.IndexOf(item);
        }
    }
}
