/*
 * Copies the test's catalog folder into a fresh temporary folder, starts the CatalogServer program
 * under mono with that copy and a free loopback port, and points this process's http_proxy at the
 * port. Dispose kills the server and deletes the copy. As an xUnit class fixture it is built once
 * per test class, so the variables it sets hold for every test of that class.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace WebBrowserLibrary.Tests
{
    /// <summary>
    /// The web catalogue stand-in over a copy of the test's catalog folder (empty when it has none); this process reaches it
    /// as its http_proxy.
    /// </summary>
    public sealed class Catalog : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "catalog-" + Guid.NewGuid().ToString("N"));
        readonly Process server;

        public Catalog()
        {
            Directory.CreateDirectory(Folder);
            foreach (var file in Directory.Exists("catalog") ? Directory.GetFiles("catalog", "*", SearchOption.AllDirectories) : new string[0])
            {
                // For "catalog/upload/12/chair.png" the target is Folder/upload/12/chair.png; the
                // folder is created first because File.Copy does not create it.
                var target = Path.Combine(Folder, file.Substring("catalog/".Length));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Port 0 lets the system choose a free port; the listener is stopped at once so the
            // server can bind that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Process.Start(new ProcessStartInfo("mono", $"\"{typeof(CatalogServer.Program).Assembly.Location}\" \"{Folder}\" {port}") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its first line; the rest of its output is drained so
            // a full pipe cannot stall the server.
            server.StandardOutput.ReadLine();
            server.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
        }

        public void Dispose()
        {
            server.Kill();
            Directory.Delete(Folder, true);
        }
    }
}
