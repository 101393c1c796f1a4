/*
 * Holds the fixed zoom factors and line spacing choices listed in the preview's context menus.
 */
using System;

namespace Chuletas.UI
{
    internal static class Constants
    {
        public static Single[] ZoomValues = new Single[] { 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 2f };
        public static Single?[] SpacingValues = new Single?[] { 0.3f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.5f, 2f };
    }
}
