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

            Relay relay = new Relay(relayPort != 0 ? relayPort : FreePort());
            relay.Start();
            h.RelayPort = relay.Port;
            Console.WriteLine("[server] http://127.0.0.1:" + h.HttpPort + "/  relay 127.0.0.1:" + h.RelayPort);
            return h;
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
                using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) ParseUrlEncoded(r.ReadToEnd(), form);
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
    }
}
