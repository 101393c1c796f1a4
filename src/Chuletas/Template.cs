/*
 * Sheet templates stored as XML: a base64 image, its size and the text area as percentages. Load
 * reads only the Name so filling the cache stays cheap; LoadComponents re-reads the file to fill
 * Image, ImageSize and TextArea, and must run before ImagePath is used. ImagePath decodes the
 * image once into a temporary file and keeps that path. InitializeCache loads every .xml in a
 * Templates folder beside the executable, skipping files that fail.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Chuletas
{
    public class Template : NameCollection<Template>, IDisposable
    {
        private string _imagePath;
        private string _path;

        public string Image { get; set; }

        public string ImagePath
        {
            get
            {
                // Written once and then reused, so later changes to Image don't reach the file; a
                // null Image makes FromBase64String throw.
                if (_imagePath == null)
                {
                    byte[] b = Convert.FromBase64String(Image);
                    _imagePath = TempFolder.GetEmptyPath("TemplateImg", System.ImageUtilities.GetExtension(b));
                    File.WriteAllBytes(_imagePath, b);
                }
                return _imagePath;
            }
        }
        public Size ImageSize { get; set; }
        public RectangleF TextArea { get; set; }

        public void LoadComponents()
        {
            Template temp;
            using (StreamReader streamReader = new StreamReader(_path))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Template));
                // The whole file is parsed into a temporary Template, and only three properties
                // are copied; Name and _path stay as they were.
                temp = (Template)xmlSerializer.Deserialize(XmlReader.Create(streamReader));
            }
            this.ImageSize = temp.ImageSize;
            this.Image = temp.Image;
            this.TextArea = temp.TextArea;
        }

        /// <summary>
        /// Serializes the public read/write properties, Image included; _path and the temporary
        /// image path are not written.
        /// </summary>
        public void Save(string path)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Template));
            using (var writer = new StreamWriter(path))
            {
                xmlSerializer.Serialize(writer, this);
            }
        }
        public static Template Load(string path)
        {
            using (XmlReader xml = XmlReader.Create(path))
            {
                // Takes the first Name element in document order wherever it sits, and uses its
                // text as the template's name.
                xml.ReadToFollowing("Name");
                var template = new Template() { _path = path, Name = xml.ReadElementContentAsString() };
                return template;
            }
        }
        #region IDisposable Members

        /// <summary>
        /// Clears only Image; the temporary image file and its cached path remain.
        /// </summary>
        public void Dispose()
        {
            Image = null;
        }

        #endregion

        protected override void InitializeCache() {
            List<Template> list = new List<Template>();
            string TemplatesFolder = Path.Combine(Application.StartupPath, "Templates");
            if (Directory.Exists(TemplatesFolder))
            {
                foreach (string file in Directory.GetFiles(TemplatesFolder, "*.xml", SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        list.Add(Template.Load(file));
                    }
                    catch { }
                }
            }
            _cache = list.ToArray();
        }
    }
}
