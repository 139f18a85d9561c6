// Stands in for the game's web server: the HTTP side (HttpListener on 127.0.0.1) that receives every
// request the game makes (base_url pages, the SMS gateway, the payment page, the date page), and the
// start of the whole stand-in together with the Photon relay.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LudoServer
{
    public class ServerHost
    {
        public int HttpPort;
        public int RelayPort;
        public Store Store;

        HttpListener listener;
        Relay relay;
        Pages pages;

        public static ServerHost Start(int httpPort = 0, int relayPort = 0)
        {
            ServerHost h = new ServerHost();
            h.Store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.txt"));
            h.pages = new Pages(h.Store);
            h.HttpPort = httpPort != 0 ? httpPort : FreePort();
            h.listener = new HttpListener();
            h.listener.Prefixes.Add("http://127.0.0.1:" + h.HttpPort + "/");
            h.listener.Start();
            Thread t = new Thread(h.Loop);
            t.IsBackground = true;
            t.Start();

            h.relay = new Relay(relayPort != 0 ? relayPort : FreePort());
            h.relay.Start();
            h.RelayPort = h.relay.Port;
            Console.WriteLine("[server] http://127.0.0.1:" + h.HttpPort + "/  relay 127.0.0.1:" + h.RelayPort);
            return h;
        }

        public void Stop()
        {
            try { listener.Close(); } catch (Exception) { }
            relay.Stop();
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }   // stopped
                try { Handle(c); }
                catch (Exception e) { Console.WriteLine("[server] error: " + e.Message); }
            }
        }

        void Handle(HttpListenerContext c)
        {
            HttpListenerRequest req = c.Request;
            string raw = req.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            string path = q < 0 ? raw : raw.Substring(0, q);
            string page = Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1));

            Dictionary<string, string> form = new Dictionary<string, string>();
            if (q >= 0) ParseUrlEncoded(raw.Substring(q + 1), form);
            if (req.HasEntityBody)
            {
                string body;
                using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                string type = req.ContentType ?? "";
                if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase)) ParseMultipart(body, type, form);
                else ParseUrlEncoded(body, form);
            }

            Console.WriteLine("[server] " + req.HttpMethod + " " + (page == "" ? "/" : page) + Brief(form));

            string answer;
            lock (Store) answer = pages.Answer(page, form);
            if (answer == null) answer = "ok";   // any other path, e.g. the date page: 200 (HttpListener adds Date)

            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            c.Response.StatusCode = 200;
            c.Response.ContentType = answer.StartsWith("<html>") ? "text/html; charset=utf-8" : "text/plain; charset=utf-8";
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        static string Brief(Dictionary<string, string> form)
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in form)
            {
                string v = kv.Value.Length > 24 ? kv.Value.Substring(0, 24) + "..." : kv.Value;
                b.Append(' ').Append(kv.Key).Append('=').Append(v);
            }
            return b.ToString();
        }

        static void ParseUrlEncoded(string text, Dictionary<string, string> form)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair == "") continue;
                int eq = pair.IndexOf('=');
                string k = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                string v = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                form[k] = v;
            }
        }

        // multipart/form-data; boundary=... : each part "Content-Disposition: form-data; name="k"" (quotes optional), blank line, value
        static void ParseMultipart(string body, string type, Dictionary<string, string> form)
        {
            int bi = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (bi < 0) return;
            string boundary = "--" + type.Substring(bi + 9).Trim().Trim('"');
            foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n");
                if (split < 0) continue;
                string head = part.Substring(0, split);
                int ni = head.IndexOf("name=", StringComparison.OrdinalIgnoreCase);
                if (ni < 0) continue;
                string name = head.Substring(ni + 5).Split(';', '\r', '\n')[0].Trim().Trim('"');
                string value = part.Substring(split + 4);
                if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
                form[name] = value;
            }
        }
    }
}
