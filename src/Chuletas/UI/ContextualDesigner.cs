using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;

namespace Chuletas.UI
{
    /// <summary>
    /// Base of the designers of the objects under the selection (image, table, link,
    /// abbreviation): a contextual ribbon tab that edits the object given in Object.
    /// </summary>
    internal abstract class ContextualDesigner : UserControl
    {
        protected KryptonRibbon ribbon;
        protected KryptonRibbonTab contextualTab;
        private HtmlObject _object;

        protected ContextualDesigner()
        {
            ribbon = new KryptonRibbon();
            contextualTab = new KryptonRibbonTab();
            ribbon.RibbonTabs.Add(contextualTab);
            Controls.Add(ribbon);
        }

        /// <summary>The contextual tab, taken out of the designer's ribbon to go on another.</summary>
        public KryptonRibbonTab Tab
        {
            get
            {
                if (contextualTab.Ribbon == ribbon)
                    ribbon.RibbonTabs.Remove(contextualTab);
                return contextualTab;
            }
        }

        /// <summary>The object being edited; setting it loads its values into the controls.</summary>
        public virtual HtmlObject Object
        {
            get { return _object; }
            set
            {
                _object = value;
                UpdateControls();
            }
        }

        protected abstract void UpdateControls();
    }
}
