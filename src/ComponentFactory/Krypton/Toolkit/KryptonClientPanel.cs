using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The main window's area below the ribbon, painted in a base colour.
    /// </summary>
    public class KryptonClientPanel : Panel
    {
        public KryptonClientPanel()
        {
            Dock = DockStyle.Fill;
        }

        public Color BaseColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }
    }
}
