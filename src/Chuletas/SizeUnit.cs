/*
 * Lists six CSS length units with display names and CSS suffixes, cached through
 * NameCollection<SizeUnit>, and finds a unit by its suffix.
 */
using Chuletas;
using System;
using System.Collections.Generic;

using MultiLang;

namespace Chuletas
{
    class SizeUnit : NameCollection<SizeUnit>
    {
        public string CssName { get; private set; }

        protected override void InitializeCache()
        {
            _cache = new[]
			{
				new SizeUnit() { Name = ml.ml_string(872, "Píxeles (px)"), CssName = "px" },
				new SizeUnit() { Name = ml.ml_string(871, "Centímetros (cm)"), CssName = "cm" },
				new SizeUnit() { Name = ml.ml_string(870, "Pulgadas (in)"), CssName = "in" },
				new SizeUnit() { Name = ml.ml_string(869, "Milímetros (mm)"), CssName = "mm" },
				new SizeUnit() { Name = ml.ml_string(868, "Puntos (pt)"), CssName = "pt" },
				new SizeUnit() { Name = ml.ml_string(867, "Picas (pc)"), CssName = "pc" },
			};
        }

        public static SizeUnit GetByCssName(string name)
        {
            if (_cache == null)
            {
                new SizeUnit().InitializeCache();
            }

            // Lowercasing lets "PT" match "pt", since the stored suffixes are lower case and the
            // comparison below is case-sensitive. A null name throws here, and an unknown one
            // returns null.
            name = name.ToLower();

            foreach (SizeUnit item in Available)
            {
                if (string.Compare(name, item.CssName) == 0)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
