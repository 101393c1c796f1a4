using System.Collections.Generic;

namespace Chuletas.UI
{
    /// <summary>The layouts of the main window; the value is kept as an int in Settings.LastLayout.</summary>
    internal enum LayoutType
    {
        Chuletas6,
        Chuletas5,
        Chuletator,
        TextEditor
    }

    /// <summary>Where a dock panel of the main window is shown.</summary>
    internal enum DockPosition
    {
        Hidden,
        Floating,
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>The dock panels of the main window; the names are their pages' UniqueName.</summary>
    internal enum DockControls
    {
        Preview,
        Keyword,
        WebSearch,
        Navigation,
        SearchReplace
    }

    /// <summary>
    /// An organisation of the main window: whether the ribbon and the cheat-sheet tools show, and
    /// where the keyword and preview panels go.
    /// </summary>
    internal class Layout : NameCollection<Layout>
    {
        public LayoutType Type { get; private set; }
        public bool ShowRibbon { get; private set; }
        public bool ShowCheatSheetTools { get; private set; }
        public DockPosition KeywordControl { get; private set; }
        public DockPosition PreviewControl { get; private set; }

        protected override void InitializeCache()
        {
            _cache = new[]
            {
                new Layout { Name = "Cydaro 6 (recomendada)", Type = LayoutType.Chuletas6, ShowRibbon = true, ShowCheatSheetTools = true, KeywordControl = DockPosition.Hidden, PreviewControl = DockPosition.Right },
                new Layout { Name = "Clásica, con ventanas flotantes", Type = LayoutType.Chuletas5, ShowRibbon = true, ShowCheatSheetTools = true, KeywordControl = DockPosition.Floating, PreviewControl = DockPosition.Floating },
                new Layout { Name = "Chuletator", Type = LayoutType.Chuletator, ShowRibbon = false, ShowCheatSheetTools = true, KeywordControl = DockPosition.Hidden, PreviewControl = DockPosition.Right },
                new Layout { Name = "Editor de texto", Type = LayoutType.TextEditor, ShowRibbon = true, ShowCheatSheetTools = false, KeywordControl = DockPosition.Hidden, PreviewControl = DockPosition.Hidden }
            };
        }

        public static Layout GetByType(LayoutType type)
        {
            foreach (Layout layout in Available)
            {
                if (layout.Type == type)
                    return layout;
            }
            return null;
        }

        public static Layout GetByType(int type)
        {
            return GetByType((LayoutType)type);
        }
    }
}
