// Stand-in for UnityEngine's WWW and UnityWebRequest: a file path (or file:// URL) is read from disk,
// an http(s) URL is really requested in the background and completes on a later frame (it fails offline).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal class Fetch
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public volatile bool done;
        public byte[] data;
        public string error;
        public long status;

        public Fetch(string url, HttpContent post)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                if (File.Exists(path)) { data = File.ReadAllBytes(path); status = 200; }
                else error = "Could not find file " + path;
                done = true;
                return;
            }
            if (!Networking.WebHosts.Allows(url))
            {
                error = "Cannot resolve destination host";
                done = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = post == null ? await client.GetAsync(url) : await client.PostAsync(url, post);
                    status = (long)r.StatusCode;
                    data = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) error = "HTTP/1.1 " + status;
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }
        public string Text => data == null ? "" : Encoding.UTF8.GetString(data);
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
        public void AddField(string name, int value) => AddField(name, value.ToString());
        public void AddBinaryData(string name, byte[] data) => AddField(name, Convert.ToBase64String(data));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.ConvertAll(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Fetch fetch;
        public string url { get; }
        public WWW(string url) { this.url = url; fetch = new Fetch(url, null); }
        public WWW(string url, WWWForm form) { this.url = url; fetch = new Fetch(url, new FormUrlEncodedContent(form.fields)); }
        public override bool keepWaiting => !fetch.done;
        public bool isDone => fetch.done;
        public string error => fetch.done ? fetch.error : null;
        public string text => fetch.done ? fetch.Text : "";
        public byte[] bytes => fetch.data;
        public float progress => fetch.done ? 1 : 0;
        public Texture2D texture => new Texture2D(4, 4);
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");
    }
}

namespace UnityEngine.Networking
{
    // The hosts that the stand-in's web requests may reach (a setting; loopback by default). A request to any other
    // host fails at once, as it would offline, so no run reaches an address written in the code.
    public static class WebHosts
    {
        public static readonly HashSet<string> Allowed = new HashSet<string> { "127.0.0.1", "localhost" };
        public static bool Allows(string url) => Uri.TryCreate(url, UriKind.Absolute, out Uri u) && Allows(u);
        public static bool Allows(Uri u) => u.IsAbsoluteUri && Allowed.Contains(u.Host);
    }

    public class DownloadHandler
    {
        internal Fetch fetch;
        public string text => fetch?.Text;
        public byte[] data => fetch?.data;
        public bool isDone => fetch != null && fetch.done;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        Fetch fetch;
        readonly WWWForm form;
        public string url;
        public string method = "GET";
        public int timeout;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string url) => new UnityWebRequest(url, "GET");
        UnityWebRequest(string url, WWWForm form) : this(url, "POST") { this.form = form; }
        public static UnityWebRequest Post(string url, WWWForm form) => new UnityWebRequest(url, form);
        public void SetRequestHeader(string n, string v) { }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            fetch = new Fetch(url, form == null ? null : new FormUrlEncodedContent(form.fields));
            downloadHandler.fetch = fetch;
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.ready = () => fetch.done;
            return op;
        }
        public UnityWebRequestAsyncOperation Send() => SendWebRequest();
        public bool isDone => fetch != null && fetch.done;
        public bool isNetworkError => isDone && fetch.error != null && fetch.status == 0;
        public bool isHttpError => isDone && fetch.status >= 400;
        public string error => isDone ? fetch.error : null;
        public long responseCode => fetch?.status ?? 0;
        public void Abort() { }
        public void Dispose() { }
    }
}
