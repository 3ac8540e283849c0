// Stand-in for the web catalogue (www.block-catalog.example, www.familyportal.example, www.catalog-host.example): an HTTP
// proxy endpoint on 127.0.0.1:<port> that answers the catalogue's requests from a folder:
//   <folder>/A<id>.<ext>             item files, e.g. A42.xml (description), A42.dwg, A42.rfa
//   <folder>/upload/<category>/<name> thumbnails and attachments
// Requests (absolute URIs as proxies receive them, or paths with a Host header):
//   .../app.asp?fo=<ext>&...          catalogue page: a link file.asp?blk=A<id> for each item having a file .<ext> (all items without fo)
//   .../file.asp?f=<ext>&blk=A<id>    the item's file A<id>.<ext> (f=XML: the description)
//   .../file.asp?blk=A<id>            the item's file other than its description
//   .../upload/<category>/<name>      the file under upload/
// Usage: mono CatalogServer.exe <folder> <port>
// Mono's HttpListener matches proxied requests only to wildcard prefixes, which listen on every interface, so this
// listens with a TcpListener on the loopback address alone.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace CatalogServer
{
    public static class Program
    {
        private static readonly string[] Hosts = { "www.block-catalog.example", "www.familyportal.example", "www.catalog-host.example" };
        private static string folder;

        public static void Main(string[] args)
        {
            folder = Path.GetFullPath(args[0]);
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            Console.WriteLine("Catalogue server on 127.0.0.1:{0} over {1}", args[1], folder);
            while (true) {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => {
                    try {
                        Serve(client);
                    } catch (IOException) {
                        // The client went away.
                    }
                });
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream()) {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                string host = null;
                for (string line = reader.ReadLine(); !String.IsNullOrEmpty(line); line = reader.ReadLine())
                    if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                        host = line.Substring(5).Trim();
                int status = 404;
                byte[] body = null;
                Uri uri = null;
                if (request.Length == 3 && Uri.TryCreate(request[1].StartsWith("/") ? "http://" + host + request[1] : request[1], UriKind.Absolute, out uri)
                    && Hosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase) && (body = Answer(uri)) != null)
                    status = 200;
                body = body ?? Encoding.ASCII.GetBytes("Not found");
                string head = String.Format("HTTP/1.1 {0} {1}\r\nContent-Length: {2}\r\nContent-Type: {3}\r\nConnection: close\r\n\r\n",
                    status, status == 200 ? "OK" : "Not Found", body.Length, uri != null && uri.AbsolutePath.EndsWith("/app.asp") ? "text/html" : "application/octet-stream");
                Console.WriteLine("{0} {1}", status, request.Length > 1 ? request[1] : "");
                stream.Write(Encoding.ASCII.GetBytes(head), 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        private static byte[] Answer(Uri uri)
        {
            string path = Uri.UnescapeDataString(uri.AbsolutePath);
            var query = HttpUtility.ParseQueryString(uri.Query);
            if (path.EndsWith("/app.asp")) {
                string fo = query["fo"];
                var ids = Directory.GetFiles(folder, "A*.*").Where(f => fo == null || Path.GetExtension(f).Equals("." + fo, StringComparison.OrdinalIgnoreCase))
                    .Select(f => Path.GetFileNameWithoutExtension(f)).Distinct().OrderBy(id => id);
                return Encoding.UTF8.GetBytes("<html><body>" + String.Concat(ids.Select(id => String.Format("<p><a href=\"file.asp?blk={0}\">{0}</a></p>", id))) + "</body></html>");
            }
            if (path.EndsWith("/file.asp")) {
                string blk = query["blk"], ext = query["f"];
                if (blk == null || blk.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || blk.Contains("..") || blk.Contains("\\"))
                    return null;
                string file = Directory.GetFiles(folder, blk + ".*").FirstOrDefault(f => ext == null
                    ? !Path.GetExtension(f).Equals(".xml", StringComparison.OrdinalIgnoreCase)
                    : Path.GetExtension(f).Equals("." + ext, StringComparison.OrdinalIgnoreCase));
                return file == null ? null : File.ReadAllBytes(file);
            }
            int upload = path.IndexOf("/upload/");
            if (upload >= 0) {
                string root = Path.Combine(folder, "upload") + Path.DirectorySeparatorChar;
                string file = Path.GetFullPath(Path.Combine(root, path.Substring(upload + 8)));
                return file.StartsWith(root) && File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            return null;
        }
    }
}
