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
            url = Networking.WebHosts.Resolve(url);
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
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Fetch fetch;
        public WWW(string url) { fetch = new Fetch(url, null); }
        public WWW(string url, WWWForm form) { fetch = new Fetch(url, new FormUrlEncodedContent(form.fields)); }
        public override bool keepWaiting => !fetch.done;
        public bool isDone => fetch.done;
        public string error => fetch.done ? fetch.error : null;
        public string text => fetch.done ? fetch.Text : "";
        public Texture2D texture => new Texture2D(4, 4);
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
    }
}

namespace UnityEngine.Networking
{
    // The hosts that the stand-in's web requests may reach (a setting; loopback by default), and Map, a setting like a
    // hosts file: a host that the code names, sent to another address ("127.0.0.1:port"). A request to any other host
    // fails at once, as it would offline, so no run reaches an address written in the code.
    public static class WebHosts
    {
        public static readonly HashSet<string> Allowed = new HashSet<string> { "127.0.0.1", "localhost" };
        public static readonly Dictionary<string, string> Map = new Dictionary<string, string>();
        public static bool Allows(string url) => Uri.TryCreate(url, UriKind.Absolute, out Uri u) && Allows(u);
        public static bool Allows(Uri u) => u.IsAbsoluteUri && Allowed.Contains(Resolve(u).Host);

        public static Uri Resolve(Uri u)
        {
            if (!u.IsAbsoluteUri || !Map.TryGetValue(u.Host, out string to)) return u;
            string[] hostPort = to.Split(':');
            return new UriBuilder(u) { Host = hostPort[0], Port = hostPort.Length > 1 ? int.Parse(hostPort[1]) : u.Port }.Uri;
        }

        public static string Resolve(string url) => Uri.TryCreate(url, UriKind.Absolute, out Uri u) ? Resolve(u).AbsoluteUri : url;

        // Sends every host named in the file (one a line; # begins a comment) to the address.
        public static void Send(string file, string address)
        {
            foreach (string line in File.ReadAllLines(file))
                if (line.Trim().Length > 0 && !line.StartsWith("#")) Map[line.Trim()] = address;
        }
    }

    public class DownloadHandler
    {
        internal Fetch fetch;
        public string text => fetch?.Text;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        Fetch fetch;
        public string url;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public static UnityWebRequest Get(string url) => new UnityWebRequest { url = url };
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            fetch = new Fetch(url, null);
            downloadHandler.fetch = fetch;
            var op = new UnityWebRequestAsyncOperation();
            op.ready = () => fetch.done;
            return op;
        }
        public bool isDone => fetch != null && fetch.done;
        public bool isNetworkError => isDone && fetch.error != null && fetch.status == 0;
        public bool isHttpError => isDone && fetch.status >= 400;
        public string error => isDone ? fetch.error : null;
        public void Dispose() { }
    }
}
