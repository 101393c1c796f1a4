/*
 * Base for dockable panels: it fills itself with a client-styled Krypton panel and keeps an
 * optional workspace reference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Chuletas.UI
{    
    partial class DockControl : UserControl
    {
        public DockControl()
        {
            this.backPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel() {
                PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelClient,
                Dock = DockStyle.Fill
            };
            this.Controls.Add(backPanel);
            // A hosting KryptonPage receives the title and a 16x16 icon thumbnail on each parent
            // change, so set both before docking.
            this.ParentChanged += OnParentChanged;
        }

        public DockControl(DocumentWorkspace workspace)
            : this()
        {
            _workspace = workspace;
        }

        public Image DockIcon
        {
            get;
            set;
        }

        [Localizable(true)]
        public String DockTitle
        {
            get;
            set;
        }
    }
}
