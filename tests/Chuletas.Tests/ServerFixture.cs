/*
 * Runs a separate server process on a free loopback port and makes it the default web proxy for
 * the tests. The constructor starts Server.exe with the same runtime executable as the test
 * process and passes it the port and a unique temporary data folder. It then polls the port until
 * a connection succeeds. Dispose kills the process if it is still running and deletes the data
 * folder. ServerCollection lets xUnit share one instance among the classes in the Server
 * collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Chuletas.Tests
{
    /// <summary>Starts the stand-in server on a free port, with a fresh data folder, as the web proxy of the tests.</summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly Process _server;

        public ServerFixture()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "chuletas-server-" + Guid.NewGuid().ToString("N"));
            // Port 0 lets the system pick a free port. The listener is stopped at once so the
            // server can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The runtime running the tests (mono), by its path: other tests change PATH meanwhile.
            _server = Process.Start(new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + ServerPath() + "\" " + port + " \"" + DataFolder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            _server.BeginOutputReadLine();
            // Polls every 100 ms until a connection succeeds. After more than 100 failed tries,
            // about ten seconds, or once the process has exited, construction fails.
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) { }
                    break;
                }
                catch (SocketException)
                {
                    if (i > 100 || _server.HasExited)
                        throw new InvalidOperationException("The stand-in server did not start");
                    Thread.Sleep(100);
                }
            }
            // From here on, every WebRequest that has no proxy of its own goes through the server.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
        }

        public string DataFolder { get; private set; }

        public void Dispose()
        {
            if (!_server.HasExited)
                _server.Kill();
            _server.Dispose();
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }

        /// <summary>Server.exe of the build configuration the tests run in (stubs/Server/bin/&lt;config&gt;/net48).</summary>
        private static string ServerPath()
        {
            var here = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // The test assembly sits in bin/<config>/<framework>, so the parent folder's name is
            // the configuration, e.g. Debug. The loop then walks up from the base directory until
            // stubs/Server/bin/Debug/net48/Server.exe exists.
            string configuration = here.Parent.Name;
            for (DirectoryInfo dir = here; dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "stubs", "Server", "bin", configuration, "net48", "Server.exe");
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("Server.exe not built");
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
