// Stand-in for the program's web services: a small HTTP server (reached directly or as the http_proxy) that answers each host from what it holds.
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace Server
{
    /// <summary>One HTTP request as read from the socket.</summary>
    internal class Request
    {
        public string Method;
        public string Host;
        /// <summary>Lower-case path without the query, e.g. "/directorio.php".</summary>
        public string Path;
        public NameValueCollection Query;
        public NameValueCollection Headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        /// <summary>The fields of a form POST (application/x-www-form-urlencoded, UTF-8).</summary>
        public NameValueCollection Form
        {
            get { return HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Body), Encoding.UTF8); }
        }
    }

    internal class Response
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Body = new byte[0];

        public static Response Text(int status, string text)
        {
            return new Response { Status = status, Body = Encoding.UTF8.GetBytes(text) };
        }

        /// <summary>405 for a form endpoint asked with another method than POST, else null.</summary>
        public static Response PostOnly(Request request)
        {
            return request.Method == "POST" ? null : Text(405, "Method not allowed: " + request.Method);
        }

        public static Response Xml(XmlDocument xml)
        {
            return new Response { ContentType = "text/xml; charset=utf-8", Body = Encoding.UTF8.GetBytes(xml.OuterXml) };
        }
    }

    internal static class Program
    {
        /// <summary>The server's own folder: seed documents, settings, rule and word files.</summary>
        public static string Home;
        /// <summary>Where the server keeps what it receives (uploads, bug reports) and optional settings.</summary>
        public static string Data;

        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono Server.exe <port> [data folder]");
                return 2;
            }
            Home = AppDomain.CurrentDomain.BaseDirectory;
            Data = args.Length > 1 ? Path.GetFullPath(args[1]) : Path.Combine(Home, "data");
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + port + ", data in " + Data);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(state => Serve(client));
            }
        }

        static Response Dispatch(Request r)
        {
            switch (r.Host)
            {
                case "www.library.example":
                    if (r.Path == "/directorio.php") return Library.Search(r);
                    if (r.Path == "/descargar.php") return Library.Download(r);
                    break;
                case "www.cheatsheets.example":
                    if (r.Path == "/insertarchuletas.php") return Library.Upload(r);
                    break;
                case "www.cydaro.example":
                    if (r.Path == "/version_cydaro.xml") return Services.UpdateManifest();
                    if (r.Path.StartsWith("/descargas/")) return Services.Installer(r);
                    break;
                case "www.notes-site.example":
                    if (r.Path == "/quality_test.xml") return Services.QualityTest();
                    break;
                case "bugs.cheatsheets.example":
                    if (r.Path == "/bugs.php") return Services.BugReport(r);
                    break;
                case "chart.apis.google.com":
                    if (r.Path == "/chart") return Charts.Image(r);
                    break;
                case "api.wolframalpha.com":
                    if (r.Path == "/v2/query") return Compute.Query(r);
                    break;
                case "ajax.googleapis.com":
                    if (r.Path == "/ajax/services/language/detect") return Translator.Detect(r);
                    if (r.Path == "/ajax/services/language/translate") return Translator.Translate(r);
                    break;
            }
            return Response.Text(404, "No such page: http://" + r.Host + r.Path);
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                Request request = null;
                Response response;
                try
                {
                    request = Read(stream);
                    if (request == null)
                        return;
                    response = Dispatch(request);
                }
                catch (Exception ex)
                {
                    response = Response.Text(500, ex.ToString());
                }
                Console.WriteLine("{0} http://{1}{2} -> {3}", request == null ? "?" : request.Method, request == null ? "" : request.Host, request == null ? "" : request.Path, response.Status);
                try { Write(stream, request, response); }
                catch (IOException) { }
            }
        }

        static Request Read(Stream stream)
        {
            string line = ReadLine(stream);
            if (string.IsNullOrEmpty(line))
                return null;
            string[] parts = line.Split(' ');
            var request = new Request { Method = parts[0].ToUpperInvariant() };
            string header;
            while (!string.IsNullOrEmpty(header = ReadLine(stream)))
            {
                int colon = header.IndexOf(':');
                if (colon > 0)
                    request.Headers[header.Substring(0, colon).Trim()] = header.Substring(colon + 1).Trim();
            }
            // A proxied request names the whole URL; a direct one only the path, the host being in its header.
            string target = parts.Length > 1 ? parts[1] : "/";
            Uri uri = target.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                ? new Uri(target)
                : new Uri("http://" + (request.Headers["Host"] ?? "localhost") + target);
            request.Host = uri.Host.ToLowerInvariant();
            request.Path = uri.AbsolutePath.ToLowerInvariant();
            request.Query = HttpUtility.ParseQueryString(uri.Query, Encoding.UTF8);

            if (string.Equals(request.Headers["Expect"], "100-continue", StringComparison.OrdinalIgnoreCase))
                WriteAscii(stream, "HTTP/1.1 100 Continue\r\n\r\n");
            var body = new MemoryStream();
            if (string.Equals(request.Headers["Transfer-Encoding"], "chunked", StringComparison.OrdinalIgnoreCase))
            {
                int size;
                while ((size = Convert.ToInt32(ReadLine(stream).Split(';')[0].Trim(), 16)) > 0)
                {
                    Copy(stream, body, size);
                    ReadLine(stream);
                }
                while (!string.IsNullOrEmpty(ReadLine(stream))) { }
            }
            else if (request.Headers["Content-Length"] != null)
            {
                Copy(stream, body, int.Parse(request.Headers["Content-Length"]));
            }
            request.Body = body.ToArray();
            return request;
        }

        static void Write(Stream stream, Request request, Response response)
        {
            byte[] body = response.Body;
            // Any Accept-Encoding that mentions gzip turns compression on, even one weighted q=0,
            // which a standard HTTP server honours as a refusal.
            bool gzip = request != null && body.Length > 0 && (request.Headers["Accept-Encoding"] ?? "").Contains("gzip");
            if (gzip)
            {
                var packed = new MemoryStream();
                using (var zip = new GZipStream(packed, CompressionMode.Compress))
                    zip.Write(body, 0, body.Length);
                body = packed.ToArray();
            }
            // The reason phrase is the HttpStatusCode enum name, e.g. NotFound rather than the
            // standard Not Found, and every reply closes the connection instead of keeping it
            // alive as HTTP/1.1 allows.
            WriteAscii(stream, string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\n{4}Connection: close\r\n\r\n",
                response.Status, ((HttpStatusCode)response.Status).ToString(), response.ContentType, body.Length, gzip ? "Content-Encoding: gzip\r\n" : ""));
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        static string ReadLine(Stream stream)
        {
            var bytes = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
                if (b != '\r')
                    bytes.WriteByte((byte)b);
            return b < 0 && bytes.Length == 0 ? null : Encoding.UTF8.GetString(bytes.ToArray());
        }

        static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[8192];
            int read;
            while (count > 0 && (read = from.Read(buffer, 0, Math.Min(count, buffer.Length))) > 0)
            {
                to.Write(buffer, 0, read);
                count -= read;
            }
        }

        static void WriteAscii(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
