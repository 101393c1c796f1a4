/*
 * Stores a Document as a set of named XmlConfig properties and rebuilds one from them. Save writes
 * each document setting under a Spanish key and each metadata entry under "md_" plus its key. It
 * also writes a "Metadatos" list of those keys, both texts with their images encoded inline, and
 * Html as the content type. LoadContent reads the same keys back and fills defaults for any that
 * are absent. For the texts it picks an Rtf conversion or an HTML cleaning pass from the stored
 * content type.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using MultiLang;

namespace Chuletas
{
    class FormatCht
    {
        public static void Save(Document doc, string path)
        {
            XmlConfig config = new XmlConfig();
            config.SetProperty("Version", Program.Version);
            config.SetProperty("Titulo", doc.Title);
            // Subject and course are stored by their numeric id, and a missing one as 0; no
            // subject or course uses id 0, so loading such a file gives back null.
            config.SetProperty("Materia", doc.Subject != null ? doc.Subject.Value : 0);
            config.SetProperty("Curso", doc.Course != null ? doc.Course.Value : 0);
            config.SetProperty("Idioma", doc.Language != null ? doc.Language.Value : null);
            config.SetProperty("Tags", doc.Tags);
            config.SetProperty("Tamaño", doc.Size);
            config.SetProperty("Unidad", doc.SizeUnit.CssName);
            config.SetProperty("Zoom", doc.Zoom);
            config.SetProperty("Interlineado", doc.Spacing);
            config.SetProperty("Recuadro", doc.ContourBox);
            config.SetProperty("TamañoFijo", doc.FixedSize);
            config.SetProperty("ColorFondo", doc.BackColor);
            config.SetProperty("Tema", doc.Style != null ? doc.Style.Name : null);
            config.SetProperty("Plantilla", doc.Template == null ? null : doc.Template.Name);
            config.SetProperty("TipoContenido", "Html");
            foreach (var md in doc.Metadata)
            {
                config.SetProperty("md_" + md.Key, md.Value);
            }
            // LoadContent does not scan for "md_" properties; it reads only the ones named in this
            // list.
            string[] keys = new string[doc.Metadata.Count];
            doc.Metadata.Keys.CopyTo(keys, 0);
            config.SetProperty("Metadatos", keys);
            // Empty texts are left out; on load a missing text comes back as an empty string.
            if (!String.IsNullOrEmpty(doc.Text1))
            {
                config.SetProperty("Texto1", System.Html.HtmlImages.EncodeBase64Images(doc.Text1, false));
            }
            if (!String.IsNullOrEmpty(doc.Text2))
            {
                config.SetProperty("Texto2", System.Html.HtmlImages.EncodeBase64Images(doc.Text2, false));
            }
            config.Save(path);
        }

        public static Document Load(string path)
        {
            return LoadContent(File.ReadAllText(path, Encoding.UTF8));
        }

        public static Document LoadContent(string content)
        {
            Document doc = new Document();
            XmlConfig config = new XmlConfig();
            config.LoadXml(content);
            // A parse that yields no properties at all is reported as an IOException with a
            // localized message rather than returning a blank document.
            if (config.PropertyCount == 0)
            {
                throw new IOException(ml.ml_string(470, "No se puede cargar el archivo, posiblemente se deba a un error de lectura o a una modificación de su contenido."));
            }
            doc.Title = config.GetString("Titulo", String.Empty);
            doc.Tags = config.GetString("Tags", String.Empty);
            doc.Subject = Web.WebSubject.GetByValue(config.GetInt("Materia", 0));
            doc.Course = Web.WebCourse.GetByValue(config.GetInt("Curso", 0));
            doc.Language = Web.WebLanguage.GetByValue(config.GetString("Idioma", String.Empty));
            doc.Zoom = config.GetFloat("Zoom", 0.5f);
            doc.Spacing = config.GetFloat("Interlineado", 0.8f);
            // The template goes first: its setter turns box and fixed size on, and the stored
            // values must win.
            doc.Template = Template.GetByName(config.GetString("Plantilla", null));
            doc.ContourBox = config.GetBool("Recuadro", true);
            doc.FixedSize = config.GetBool("TamañoFijo", false);
            doc.BackColor = config.GetColor("ColorFondo", Color.White);
            doc.Style = Style.GetByName(config.GetString("Tema", "Xuletas"));
            doc.Size = config.GetSize("Tamaño", Size.Empty);
            doc.SizeUnit = SizeUnit.GetByCssName(config.GetString("Unidad", "px"));
            // A missing size falls back to the first entry of DocumentSize.Available in
            // centimetres, overriding the unit read just above.
            if (doc.Size == Size.Empty)
            {
                doc.SizeUnit = SizeUnit.GetByCssName("cm");
                doc.Size = DocumentSize.Available[0].Size;
            }
            string[] keys = config.GetStringArray("Metadatos");
            if (keys != null)
            {
                foreach (var key in keys)
                {
                    doc.SetMetaData(key, config.GetString("md_" + key));
                }
            }
            // Si es Rtf, se convierte antes de cargarse.
            if (String.Compare(config.GetString("TipoContenido", "Rtf"), "Rtf", true) == 0)
            {
                doc.Text1 = System.Html.HtmlUtilities.Rtf2Html(config.GetString("Texto1", String.Empty), null);
                doc.Text2 = System.Html.HtmlUtilities.Rtf2Html(config.GetString("Texto2", String.Empty), null);
            }
            else
            {
                // HTML text passes through CleanXSS before it reaches the document.
                doc.Text1 = System.Html.HtmlUtilities.CleanXSS(config.GetString("Texto1", String.Empty));
                doc.Text2 = System.Html.HtmlUtilities.CleanXSS(config.GetString("Texto2", String.Empty));
            }
            return doc;
        }
    }
}
