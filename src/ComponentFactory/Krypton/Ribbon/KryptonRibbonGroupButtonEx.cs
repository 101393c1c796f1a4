using System.Windows.Forms;

namespace ComponentFactory.Krypton.Ribbon
{
    /// <summary>
    /// Ribbon button whose drop-down can also be a WinForms ContextMenuStrip, whose items raise
    /// MouseEnter for the live previews.
    /// </summary>
    public class KryptonRibbonGroupButtonEx : KryptonRibbonGroupButton
    {
        public ContextMenuStrip ContextMenuStrip { get; set; }

        /// <summary>
        /// The WinForms menu, when set, wins over the Krypton one.
        /// </summary>
        protected override void OnDropDown(Control button)
        {
            if (ContextMenuStrip != null)
            {
                ContextMenuStrip.Show(button, 0, button.Height);
            }
            else
            {
                base.OnDropDown(button);
            }
        }
    }
}
