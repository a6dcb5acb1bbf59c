// Stands in for the translation service that HelperUtility.TranslatedSegment fetches by its fixed address
// (http://google.com/translate_t?langpair=<from>|<to>&text=<text>), which cannot be had here: an HTTP proxy on 127.0.0.1
// (start the GUI with http_proxy pointing here and no_proxy=127.0.0.1) that answers that page with the text marked with
// the target language, "[de] text", in the <div id=result_box ...> that the code reads; any other address is not found.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SightMaxServer
{
    public class TranslationProxy
    {
        readonly TcpListener listener;

        public TranslationProxy(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = listener.AcceptTcpClient();
                        ThreadPool.QueueUserWorkItem(_ => Answer(client));
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        static void Answer(TcpClient client)
        {
            using (client)
            try
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                string status = "404 Not Found", page = "";
                if (request.Length == 3 && Uri.TryCreate(request[1], UriKind.Absolute, out var url) && url.AbsolutePath == "/translate_t")
                {
                    string Arg(string name) => url.Query.TrimStart('?').Split('&').Where(a => a.StartsWith(name + "="))
                        .Select(a => WebUtility.UrlDecode(a.Substring(name.Length + 1))).FirstOrDefault() ?? "";
                    status = "200 OK";
                    page = $"<html><body><div id=result_box dir=\"ltr\">{WebUtility.HtmlEncode($"[{Arg("langpair").Split('|').Last()}] {Arg("text")}")}</div></body></html>";
                }
                byte[] body = Encoding.UTF8.GetBytes(page);
                byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
            catch (IOException)   // the client has gone
            {
            }
        }
    }
}
