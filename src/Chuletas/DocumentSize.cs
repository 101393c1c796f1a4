/*
 * Offers the built-in sheet sizes as a named collection: InitializeCache fills the cache with two
 * fixed entries whose names are localized. Size carries no unit; GenerateStyle pairs it with the
 * document's SizeUnit.
 */
using System.Collections.Generic;
using System.Drawing;
using ml = MultiLang.ml;

namespace Chuletas
{
    class DocumentSize : NameCollection<DocumentSize>
    {
        #region Constructor

        private DocumentSize(string name, SizeF size)
        {
            Name = name;
            Size = size;
        }

        public DocumentSize() { }

        #endregion Constructor

        #region Propiedades

        public SizeF Size { get; private set; }

        #endregion Propiedades

        #region Métodos

        protected override void InitializeCache()
        {
            _cache = new DocumentSize[]
            {
                new DocumentSize(ml.ml_string(532, "Normal"), new SizeF(5.5f, 8.5f)),
                new DocumentSize(ml.ml_string(531, "Bolígrafo"), new SizeF(7f, 1.5f))
            };
        }

        #endregion Métodos

    }
}
