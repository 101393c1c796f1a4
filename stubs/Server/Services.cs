// Stand-in for the program's site services: update manifest and installer, quality-test rules, bug tracker.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Server
{
    internal static class Services
    {
        /// <summary>settings.xml of the data folder if there is one, else the server's own.</summary>
        static XmlDocument Settings()
        {
            string path = Path.Combine(Program.Data, "settings.xml");
            var xml = new XmlDocument();
            xml.Load(File.Exists(path) ? path : Path.Combine(Program.Home, "settings.xml"));
            return xml;
        }

        static string Setting(XmlDocument settings, string name)
        {
            XmlNode node = settings.SelectSingleNode("/settings/" + name);
            if (node == null || node.InnerText.Trim().Length == 0)
                throw new InvalidDataException("settings.xml lacks <" + name + ">");
            return node.InnerText.Trim();
        }

        static string InstallerUrl(string version)
        {
            return "http://www.cydaro.example/descargas/cydaro_setup_" + version + ".exe";
        }

        /// <summary>
        /// The latest version, the installer's URL, and the minimum version still allowed and the
        /// version's name as far as the settings give them.
        /// </summary>
        public static Response UpdateManifest()
        {
            XmlDocument settings = Settings();
            string version = new Version(Setting(settings, "version")).ToString();
            var xml = new XmlDocument();
            XmlElement root = (XmlElement)xml.AppendChild(xml.CreateElement("update"));
            root.AppendChild(xml.CreateElement("version")).InnerText = version;
            foreach (string name in new[] { "minimumVersion", "versionName" })
            {
                XmlNode node = settings.SelectSingleNode("/settings/" + name);
                if (node != null)
                    root.AppendChild(xml.CreateElement(name)).InnerText = node.InnerText.Trim();
            }
            root.AppendChild(xml.CreateElement("downloadUrl")).InnerText = InstallerUrl(version);
            return Response.Xml(xml);
        }

        /// <summary>
        /// The installer of the advertised version only: the installer stand-in beside the server,
        /// with the version appended after its last byte for it to show.
        /// </summary>
        public static Response Installer(Request r)
        {
            XmlDocument settings = Settings();
            string version = Setting(settings, "version");
            if ("http://" + r.Host + r.Path != InstallerUrl(version))
                return Response.Text(404, "No installer at " + r.Path);
            var body = new MemoryStream();
            byte[] program = File.ReadAllBytes(Path.Combine(Program.Home, "Installer.exe"));
            body.Write(program, 0, program.Length);
            byte[] mark = Encoding.ASCII.GetBytes("cydaro-version=" + version);
            body.Write(mark, 0, mark.Length);
            return new Response { ContentType = "application/octet-stream", Body = body.ToArray() };
        }

        /// <summary>The server's rule file, dated today.</summary>
        public static Response QualityTest()
        {
            var xml = new XmlDocument();
            xml.Load(Path.Combine(Program.Home, "quality_rules.xml"));
            xml.DocumentElement.SetAttribute("date", DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            return Response.Xml(xml);
        }

        /// <summary>Keeps a report (form fields program, error, errorID, text) in the data folder's bugs/.</summary>
        public static Response BugReport(Request r)
        {
            Response refused = Response.PostOnly(r);
            if (refused != null)
                return refused;
            NameValueCollection form = r.Form;
            foreach (string field in new[] { "program", "error", "errorID", "text" })
            {
                if (string.IsNullOrWhiteSpace(form[field]))
                    return Response.Text(400, "Missing field " + field);
            }
            if (!Regex.IsMatch(form["errorID"], "^[0-9a-f]{40}$"))
                return Response.Text(400, "errorID is not a SHA-1");
            string folder = Path.Combine(Program.Data, "bugs");
            Directory.CreateDirectory(folder);
            string path;
            int i = 0;
            do
                path = Path.Combine(folder, form["errorID"] + "-" + i++ + ".html");
            while (File.Exists(path));
            File.WriteAllText(path, string.Format("<!-- {0} | {1} | {2} -->\n{3}", form["program"], form["error"], form["errorID"], form["text"]), Encoding.UTF8);
            return Response.Text(200, "Stored " + Path.GetFileName(path));
        }
    }
}
