using System.Collections.Generic;

namespace Chuletas.UI
{
    /// <summary>
    /// Ways of working with the program, one per layout type.
    /// </summary>
    internal enum LayoutType
    {
        Chuletas6,
        Chuletas5,
        Chuletator,
        TextEditor
    }

    /// <summary>
    /// A layout of the main window, offered in the welcome dialog and saved as its type.
    /// </summary>
    internal class Layout : NameCollection<Layout>
    {
        public LayoutType Type { get; private set; }

        public static Layout GetByType(LayoutType type)
        {
            foreach (Layout layout in Available)
            {
                if (layout.Type == type)
                    return layout;
            }
            return null;
        }

        protected override void InitializeCache()
        {
            _cache = new[]
            {
                new Layout { Name = "Cydaro 6 (recomendada)", Type = LayoutType.Chuletas6 },
                new Layout { Name = "Clásica, con ventanas flotantes", Type = LayoutType.Chuletas5 },
                new Layout { Name = "Chuletator", Type = LayoutType.Chuletator },
                new Layout { Name = "Editor de texto", Type = LayoutType.TextEditor }
            };
        }
    }
}
