// Stands in for the imgur image upload API (POST https://api.imgur.com/3/image.xml) so uploads can be
// tried without the internet: it takes the base64 form the program posts, stores the picture in a folder
// and answers imgur's XML with a <link> to where it serves that file back.
// Usage: mono imgur-standin.exe PORT [FOLDER]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace ImgurStandin
{
    static class Program
    {
        static readonly Random random = new Random();

        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono imgur-standin.exe PORT [FOLDER]");
                return 2;
            }
            string folder = Path.GetFullPath(args.Length > 1 ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "uploads"));
            Directory.CreateDirectory(folder);
            string prefix = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("imgur stand-in on " + prefix + "3/image.xml, storing in " + folder);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                int status;
                try { status = Handle(context, prefix, folder); }
                catch (Exception e) { status = Reply(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); }
                Console.WriteLine("{0:HH:mm:ss} {1} {2} -> {3}", DateTime.Now, request.HttpMethod, request.Url.AbsolutePath, status);
            }
        }

        static int Handle(HttpListenerContext context, string prefix, string folder)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path.EndsWith("image.xml"))
            {
                string auth = request.Headers["Authorization"] ?? "";
                // Any text after "Client-ID " passes this check, whereas imgur itself rejects a
                // client ID that was not registered with it.
                if (!auth.StartsWith("Client-ID ") || auth.Trim().Length <= "Client-ID".Length)
                    return Error(context, 403, "Authentication required");
                string body;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.ASCII))
                    body = reader.ReadToEnd();
                string image = HttpUtility.ParseQueryString(body)["image"];
                byte[] bytes;
                try { bytes = Convert.FromBase64String((image ?? "").Replace(' ', '+')); }
                catch (FormatException) { bytes = new byte[0]; }
                if (bytes.Length == 0)
                    return Error(context, 400, "No image data was sent to the upload api");
                string ext = bytes.Take(3).SequenceEqual(new byte[] { 0x47, 0x49, 0x46 }) ? "gif"
                    : bytes.Take(2).SequenceEqual(new byte[] { 0xFF, 0xD8 }) ? "jpg" : "png";
                string id;
                lock (random) id = new string(Enumerable.Range(0, 7).Select(i => "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"[random.Next(62)]).ToArray());
                File.WriteAllBytes(Path.Combine(folder, id + "." + ext), bytes);
                // This answer carries fewer fields than imgur's own (no width or height, for
                // instance). Its deletehash is only the id with "del" appended, and its link
                // points back at this listener rather than at imgur's image host.
                string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<data type=\"array\" success=\"1\" status=\"200\">"
                    + "<id>" + id + "</id><datetime>" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "</datetime>"
                    + "<type>" + Mime(ext) + "</type><animated>" + (ext == "gif" ? "true" : "false") + "</animated>"
                    + "<size>" + bytes.Length + "</size><deletehash>" + id + "del</deletehash>"
                    + "<link>" + prefix + id + "." + ext + "</link></data>";
                return Reply(context.Response, 200, "text/xml", Encoding.UTF8.GetBytes(xml));
            }
            string name = Path.GetFileName(path);
            string file = Path.Combine(folder, name);
            if (request.HttpMethod == "GET" && name.Length > 0 && File.Exists(file))
                return Reply(context.Response, 200, Mime(Path.GetExtension(name).TrimStart('.')), File.ReadAllBytes(file));
            return Reply(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
        }

        static string Mime(string ext)
        {
            return ext == "gif" ? "image/gif" : ext == "jpg" ? "image/jpeg" : "image/png";
        }

        static int Error(HttpListenerContext context, int status, string message)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<data type=\"array\" success=\"0\" status=\"" + status + "\">"
                + "<error>" + message + "</error><request>" + context.Request.Url.AbsolutePath + "</request><method>POST</method></data>";
            return Reply(context.Response, status, "text/xml", Encoding.UTF8.GetBytes(xml));
        }

        static int Reply(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
            return status;
        }
    }
}
