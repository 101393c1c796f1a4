using System.Windows.Forms;

namespace Chuletas.UI
{
    /// <summary>Tree with the flat look of an explorer: no lines, whole rows selected and hot-tracked.</summary>
    internal class AeroTreeView : TreeView
    {
        public AeroTreeView()
        {
            ShowLines = false;
            FullRowSelect = true;
            HotTracking = true;
        }
    }
}
