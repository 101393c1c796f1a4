// Stand-in for the document library site: search, download and upload of .cht documents kept as files.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Server
{
    /// <summary>The upload status codes: the numbers the program's ErrorType gives these names.</summary>
    internal enum UploadStatus
    {
        None = 0,
        UnknowError = 11,
        EmptyField = 12,
        TooShortText = 13,
        DocumentUpdated = 14,
        DuplicatedDocument = 15
    }

    internal class StoredDocument
    {
        public int Id;
        public string File;
        public string Title;
        public string Tags;
        public string Plain;

        public string Url
        {
            get { return Library.Url(Id); }
        }
    }

    internal static class Library
    {
        /// <summary>Plain-text characters an upload needs at least.</summary>
        public const int MinimumLength = 100;

        static readonly string[] Required = { "titulo", "texto", "materia", "curso", "idioma", "versionChuletas", "calidad" };
        static readonly object _lock = new object();

        static string UploadFolder
        {
            get { return Path.Combine(Program.Data, "library"); }
        }

        public static string Url(int id)
        {
            return "http://www.library.example/ver.php?id=" + id;
        }

        public static Response Search(Request r)
        {
            string asked = r.Query["buscar"];
            if (asked == null || r.Query["formato"] != "xml")
                return Response.Text(400, "buscar and formato=xml are needed");
            string[] words = Words(asked);
            var xml = new XmlDocument();
            XmlElement items = (XmlElement)xml.AppendChild(xml.CreateElement("items"));
            lock (_lock)
            {
                foreach (StoredDocument doc in Documents().Values)
                {
                    var held = new HashSet<string>(Words(doc.Title + " " + doc.Tags + " " + doc.Plain));
                    if (words.Length == 0 || !words.All(held.Contains))
                        continue;
                    XmlElement item = (XmlElement)items.AppendChild(xml.CreateElement("item"));
                    item.AppendChild(xml.CreateElement("id")).InnerText = doc.Id.ToString(CultureInfo.InvariantCulture);
                    item.AppendChild(xml.CreateElement("title")).InnerText = WebUtility.HtmlEncode(doc.Title);
                    item.AppendChild(xml.CreateElement("url")).InnerText = doc.Url;
                    item.AppendChild(xml.CreateElement("description")).InnerText = doc.Plain.Length > 150 ? doc.Plain.Substring(0, 150) + "…" : doc.Plain;
                }
            }
            return Response.Xml(xml);
        }

        public static Response Download(Request r)
        {
            int id;
            if (r.Query["formato"] != "cht" || !int.TryParse(r.Query["id"], out id))
                return Response.Text(400, "id and formato=cht are needed");
            StoredDocument doc;
            lock (_lock)
            {
                if (!Documents().TryGetValue(id, out doc))
                    return Response.Text(404, "No document " + id);
                return new Response { ContentType = "application/xml; charset=utf-8", Body = System.IO.File.ReadAllBytes(doc.File) };
            }
        }

        /// <summary>
        /// Checks the fields, then stores the document: a stored title is updated in place, a text
        /// like a stored one is refused as its duplicate, anything else gets a new id.
        /// </summary>
        public static Response Upload(Request r)
        {
            Response refused = Response.PostOnly(r);
            if (refused != null)
                return refused;
            NameValueCollection form = r.Form;
            foreach (string field in Required)
            {
                if (string.IsNullOrWhiteSpace(form[field]))
                    return Status(UploadStatus.EmptyField, field, "");
            }
            int number;
            float quality;
            foreach (string field in new[] { "materia", "curso" })
            {
                if (!int.TryParse(form[field], NumberStyles.Integer, CultureInfo.InvariantCulture, out number) || number <= 0)
                    return Status(UploadStatus.UnknowError, field, "");
            }
            if (!float.TryParse(form["calidad"], NumberStyles.Float, CultureInfo.InvariantCulture, out quality) || quality < 0 || quality > 100)
                return Status(UploadStatus.UnknowError, "calidad", "");
            string plain = PlainText(form["texto"]);
            if (plain.Length < MinimumLength)
                return Status(UploadStatus.TooShortText, MinimumLength.ToString(CultureInfo.InvariantCulture), "");

            lock (_lock)
            {
                SortedDictionary<int, StoredDocument> docs = Documents();
                string title = form["titulo"].Trim();
                StoredDocument same = docs.Values.FirstOrDefault(d => string.Equals(d.Title.Trim(), title, StringComparison.OrdinalIgnoreCase));
                if (same == null)
                {
                    StoredDocument copy = docs.Values.FirstOrDefault(d => Similarity(d.Plain, plain) > .9);
                    if (copy != null)
                        return Status(UploadStatus.DuplicatedDocument, copy.Title, copy.Url);
                }
                int id = same != null ? same.Id : docs.Count == 0 ? 1 : docs.Keys.Max() + 1;
                Save(id, form);
                return same != null ? Status(UploadStatus.DocumentUpdated, Url(id), Url(id)) : Status(UploadStatus.None, "", Url(id));
            }
        }

        static Response Status(UploadStatus status, string metadata, string url)
        {
            var xml = new XmlDocument();
            XmlElement root = (XmlElement)xml.AppendChild(xml.CreateElement("respuesta"));
            root.AppendChild(xml.CreateElement("status")).InnerText = ((int)status).ToString(CultureInfo.InvariantCulture);
            root.AppendChild(xml.CreateElement("metadata")).InnerText = metadata;
            root.AppendChild(xml.CreateElement("url")).InnerText = url;
            return Response.Xml(xml);
        }

        /// <summary>Writes an upload as a .cht document (the program's XmlConfig layout).</summary>
        static void Save(int id, NameValueCollection form)
        {
            var xml = new XmlDocument();
            xml.AppendChild(xml.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement config = (XmlElement)xml.AppendChild(xml.CreateElement("config"));
            string[,] properties =
            {
                { "Version", form["versionChuletas"] }, { "Titulo", form["titulo"].Trim() }, { "Materia", form["materia"] },
                { "Curso", form["curso"] }, { "Idioma", form["idioma"] }, { "Tags", form["tags"] ?? "" },
                { "TipoContenido", "Html" }, { "Texto1", form["texto"] }
            };
            for (int i = 0; i < properties.GetLength(0); i++)
            {
                XmlElement property = (XmlElement)config.AppendChild(xml.CreateElement("property"));
                property.SetAttribute("name", properties[i, 0]);
                property.InnerText = properties[i, 1];
            }
            Directory.CreateDirectory(UploadFolder);
            using (var writer = new XmlTextWriter(Path.Combine(UploadFolder, id + ".cht"), new UTF8Encoding(false)) { Formatting = Formatting.Indented })
                xml.Save(writer);
        }

        /// <summary>The seeds beside the server, then the uploads (an upload replaces a seed of the same id).</summary>
        static SortedDictionary<int, StoredDocument> Documents()
        {
            var docs = new SortedDictionary<int, StoredDocument>();
            foreach (string folder in new[] { Path.Combine(Program.Home, "library"), UploadFolder })
            {
                if (!Directory.Exists(folder))
                    continue;
                foreach (string file in Directory.GetFiles(folder, "*.cht"))
                {
                    int id;
                    if (int.TryParse(Path.GetFileNameWithoutExtension(file), out id))
                        docs[id] = Read(id, file);
                }
            }
            return docs;
        }

        static StoredDocument Read(int id, string file)
        {
            var xml = new XmlDocument();
            xml.Load(file);
            Func<string, string> get = name =>
            {
                XmlNode node = xml.SelectSingleNode("/config/property[@name='" + name + "']");
                return node == null ? "" : node.InnerText;
            };
            return new StoredDocument { Id = id, File = file, Title = get("Titulo"), Tags = get("Tags"), Plain = PlainText(get("Texto1") + " " + get("Texto2")) };
        }

        public static string PlainText(string html)
        {
            string text = WebUtility.HtmlDecode(Regex.Replace(html ?? "", "<[^>]*>", " "));
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        /// <summary>Lower-case words without accents.</summary>
        public static string[] Words(string text)
        {
            string bare = new string(text.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
            return Regex.Matches(bare.ToLowerInvariant(), @"\w+").Cast<Match>().Select(m => m.Value).ToArray();
        }

        /// <summary>Shared words over all words of both texts (0..1).</summary>
        static double Similarity(string a, string b)
        {
            var wordsA = new HashSet<string>(Words(a));
            var wordsB = new HashSet<string>(Words(b));
            int all = wordsA.Union(wordsB).Count();
            return all == 0 ? 1 : (double)wordsA.Intersect(wordsB).Count() / all;
        }
    }
}
