/*
 * Keeps regex rules in XML, grouped by test name and language, and tells whether a text matches
 * any of them. Rules come from a shared file when it loads and from an embedded resource
 * otherwise. UpdateTestAsync picks the newer of the file and resource dates and downloads a fresh
 * file when that date is over fifteen days old. Instances already constructed keep the rules they
 * loaded.
 */
using System;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Net;

namespace Chuletas
{
	class QualityTest: IDisposable
	{
		private const int TestTTL = 15;
        private const RegexOptions RegexSettings = RegexOptions.CultureInvariant | RegexOptions.Compiled;

		private XmlDocument _doc;

		public QualityTest()
		{
			try
			{
				// Any failure reading or parsing the file, including a missing date attribute,
				// falls back to the embedded rules.
				LoadXml(File.ReadAllText(TestPath, Encoding.UTF8));
			}
			catch
			{
				LoadXml(Chuletas.Properties.Resources.quality_test);
			}
		}

		public string Language { get; set; }

		public DateTime Version { get; private set; }
		public string LastMatch { get; private set; }

		private void LoadXml(string xml)
		{
            _doc = new XmlDocument();
            _doc.XmlResolver = null;
            _doc.LoadXml(xml);

			DateTime date;
			DateTime.TryParse(_doc.DocumentElement.Attributes["date"].Value, out date);
			Version = date;
		}

		public bool DoTest(TestType type, string text)
		{
			// The enum name is the group name, so TestType.BadSet selects group name='BadSet'.
			// Each selected element's text is used as one pattern.
			var xpath = string.Format("//group[@name='{0}']/all", type);
			if (!string.IsNullOrEmpty(Language))
			{
				xpath += string.Format(" | //group[@name='{0}']/{1}", type, Language.ToLower());
				if (Language == "ca" || Language == "gl" || Language == "eu") // These languages are compacible with spanish
					xpath += string.Format(" | //group[@name='{0}']/es", type);
			}

			var nodes = _doc.SelectNodes(xpath);
			if (nodes != null && nodes.Count > 0)
			{
				foreach (XmlNode matchNode in nodes)
				{
					Match match = Regex.Match(text, matchNode.InnerText, RegexSettings);
					if (match.Success)
					{
						LastMatch = match.Value;
						// The first matching pattern ends the test. LastMatch is not cleared on a
						// pass, so it is meaningful only after false.
						return false;
					}
				}
			}

			return true;
		}

		private static string TestPath
		{
			get
			{
				// CommonAppDataPath ends in a version folder, and taking its parent lets the file
				// be shared across versions.
				return Path.Combine(Path.GetDirectoryName(Application.CommonAppDataPath), "quality_test.xml");
			}
		}

		public static void UpdateTestAsync()
		{
			// A background thread, so a slow server doesn't keep the closed program running.
			Thread tr = new Thread(CheckUpdate) { IsBackground = true };
			tr.Start();
		}

		private static void CheckUpdate()
		{
			try
			{
				DateTime? actual = ReadVersion(TestPath, true);
				DateTime? resource = ReadVersion(Chuletas.Properties.Resources.quality_test, false);

				DateTime latest;

				// No hay nada
				if (!actual.HasValue && !resource.HasValue)
				{
					latest = DateTime.MinValue;
				}
				else
				{
					// A null resource date compares as false, so a readable file is kept.
					if (!actual.HasValue || actual < resource)
					{
						latest = resource.Value; // El recurso es la última versión
						
						try { File.Delete(TestPath); }
						catch { }
					}
					else
					{
						latest = actual.Value; // El fichero es la última versión
					}
				}

				// Days counts whole days, so a file 15 days and 23 hours old is not refreshed yet,
				// while one 16 days old is.
				if (latest == DateTime.MinValue || (DateTime.Now - latest).Days > TestTTL)
				{
					DownloadFile("http://www.notes-site.example/quality_test.xml", TestPath);
				}
			}
			catch { }
		}

		private static DateTime? ReadVersion(string xml, bool isFile)
		{
			XmlReader reader = null;

			try
			{
				reader = isFile ? XmlReader.Create(xml) : XmlReader.Create(new StringReader(xml));
				reader.ReadToFollowing("tests");

				DateTime date;
				DateTime.TryParse(reader.GetAttribute("date"), out date);
				// A missing tests element or date attribute gives DateTime.MinValue, not null.
				// Null means the reader itself failed, as with a missing file.
				return date;
			}
			catch
			{
				return null;
			}
			finally
			{
				if(reader != null)
					reader.Close();
			}
		}

		private static void DownloadFile(string url, string file)
		{
			int BUFF_SIZE = 10240;
			byte[] buffer = new byte[BUFF_SIZE];
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
			request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

			using (Stream s = (request.GetResponse()).GetResponseStream())
			{
				// The target is opened, and truncated, only after a response has arrived, so a
				// failed request leaves the old file in place.
				using (FileStream f = new FileStream(file, FileMode.Create))
				{
					int read;

					do
					{
						read = s.Read(buffer, 0, buffer.Length);
						if (read > 0)
							f.Write(buffer, 0, read);

					} while (read > 0);
				}
			}
		}

		public void Dispose()
		{
			_doc = null;
		}
	}
}
