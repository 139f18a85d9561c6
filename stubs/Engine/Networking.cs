// Stand-in for UnityEngine.Networking (UnityWebRequest, DownloadHandler, CertificateHandler), WWWForm and WWW:
// real HTTP through HttpClient. When the setting LUDO_SERVER names a local server, every request goes there
// with its path and query kept, so the game's web pages, the SMS gateway, the date page and the payment page
// all reach the server stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using EngineHost;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest request;
        public WWW(string url) { request = Networking.UnityWebRequest.Get(url); request.SendWebRequest(); }
        public override bool keepWaiting { get { return !request.isDone; } }
        public bool isDone { get { return request.isDone; } }
        public string text { get { return request.downloadHandler.text; } }
        public byte[] bytes { get { return request.downloadHandler.data; } }
        public string error { get { return request.error; } }
        public void Dispose() { request.Dispose(); }
        public Texture2D texture
        {
            // Gives an empty texture named by the address instead of decoding the downloaded image
            // into it, as Unity does.
            get { return new Texture2D { name = request.url }; }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public abstract class CertificateHandler : IDisposable
    {
        protected virtual bool ValidateCertificate(byte[] certificateData) { return true; }
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;
        public UnityWebRequest webRequest { get { return request; } }
        public override bool isDone { get { return request.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        public string url;
        public string method;
        public DownloadHandler downloadHandler = new DownloadHandler();
        /// <summary>
        /// Never consulted when sending: HttpClient applies its own certificate checks, whereas
        /// Unity calls the handler's ValidateCertificate when one is set.
        /// </summary>
        public CertificateHandler certificateHandler;
        /// <summary>
        /// Ignored by SendWebRequest: every request gets the shared client's fixed 30-second limit,
        /// whereas Unity applies this timeout in seconds per request, with 0 meaning none.
        /// </summary>
        public int timeout;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public bool isDone { get { return finished == 1; } }
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        HttpContent body;
        int finished;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string url) { return new UnityWebRequest(url, "GET"); }
        public static UnityWebRequest Post(string url, WWWForm form)
        {
            return new UnityWebRequest(url, "POST") { body = new FormUrlEncodedContent(form.fields) };
        }
        public static UnityWebRequest Post(string url, string postData)
        {
            // Sends postData unchanged, whereas Unity URL-encodes it before sending.
            return new UnityWebRequest(url, "POST") { body = new StringContent(postData ?? "", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded") };
        }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }
        public string GetResponseHeader(string name) { return responseHeaders.TryGetValue(name, out string v) ? v : null; }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var message = new HttpRequestMessage(new HttpMethod(method), Target(url)) { Content = body };
            foreach (var h in headers) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
            Interlocked.Increment(ref Runner.pendingHttp);
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.SendAsync(message))
                    {
                        responseCode = (long)response.StatusCode;
                        foreach (var h in response.Headers.Concat(response.Content.Headers))
                            responseHeaders[h.Key] = string.Join(", ", h.Value);
                        downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                        if (responseCode >= 400) { isHttpError = true; error = "HTTP/1.1 " + responseCode; }
                    }
                }
                catch (Exception e) { isNetworkError = true; error = e.Message; }
                Interlocked.Decrement(ref Runner.pendingHttp);
                Interlocked.Exchange(ref finished, 1);
            });
            return new UnityWebRequestAsyncOperation { request = this };
        }

        /// <summary>With LUDO_SERVER set, the request goes to that server, keeping its path and query.</summary>
        internal static Uri Target(string address)
        {
            if (!address.Contains("://")) address = "http://" + address;
            Uri uri = new Uri(address);
            string local = Environment.GetEnvironmentVariable("LUDO_SERVER");
            if (string.IsNullOrEmpty(local)) return uri;
            return new Uri(new Uri(local), uri.PathAndQuery);
        }

        public void Dispose() { }
    }
}
