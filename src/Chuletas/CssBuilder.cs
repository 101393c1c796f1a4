namespace Chuletas
{
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Clase para aue nos ayuda a generar código css.
    /// </summary>
    internal class CssBuilder
    {
        /// <summary>
        /// Output order follows the Dictionary's enumeration.
        /// </summary>
        private readonly Dictionary<string, List<string>> _selectors;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="CssBuilder"/>.
        /// </summary>
        public CssBuilder()
        {
            this._selectors = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Añade propiedades a un selector CSS concreto.
        /// </summary>
        public void AddProperties(string selector, IEnumerable<string> properties)
        {
            // A List passed in is stored as is, not copied, so later changes the caller makes to
            // it appear in the generated CSS. A null selector throws from the Dictionary.
            if (this._selectors.ContainsKey(selector))
            {
                // A repeated selector merges into one block. Repeated properties are kept and
                // emitted twice.
                this._selectors[selector].AddRange(properties);
            }
            else
                this._selectors.Add(selector, properties is List<string> ? (List<string>)properties : new List<string>(properties));
        }

        /// <summary>
        /// Añade propiedades a un selector CSS concreto.
        /// </summary>
        public void AddProperties(string selector, params string[] properties)
        {
            this.AddProperties(selector, (IEnumerable<string>)properties);
        }

        /// <summary>
        /// Añade una propiedad a un selector CSS concreto.
        /// </summary>
        public void AddProperty(string selector, string property)
        {
            this.AddProperties(selector, new[] { property });
        }

        public void AddCssCode(string css)
        {
            // The empty selector gathers raw CSS. GenerateCSS writes it line by line, without
            // braces or semicolons.
            this.AddProperty(string.Empty, css);
        }

        /// <summary>
        /// Genera el código CSS.
        /// </summary>
        public string GenerateCSS()
        {
            // Capacity is only a starting hint of 50 characters per selector.
            StringBuilder sb = new StringBuilder(this._selectors.Count * 50);
            foreach (var kvp in this._selectors)
            {
                if (string.IsNullOrEmpty(kvp.Key))
                {
                    foreach (var str in kvp.Value)
                    {
                        sb.AppendLine(str);
                    }
                }
                else
                {
                    sb.AppendLine(kvp.Key + "{");

                    foreach (var str in kvp.Value)
                    {
                        // Properties are given without a trailing semicolon: "a" with "color:red"
                        // yields "a{", "color:red;", "}" on separate lines.
                        sb.AppendLine(str + ";");
                    }

                    sb.AppendLine("}");
                }
            }

            return sb.ToString();
        }
    }
}
