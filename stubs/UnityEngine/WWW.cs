// Stand-in for the Unity engine: UnityEngine.WWW, really fetching with HttpClient (or reading a local file),
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        internal static readonly HttpClient Client = new HttpClient();
        readonly string requestUrl;
        volatile bool done;
        byte[] result = new byte[0];
        string errorText;
        Dictionary<string, string> headersIn = new Dictionary<string, string>();
        float downloadProgress;

        public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null) { }
        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDict(headers)) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            requestUrl = url;
            Start(postData, headers);
        }

        static Dictionary<string, string> ToDict(Hashtable h)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (h != null) foreach (DictionaryEntry e in h) d[e.Key.ToString()] = e.Value != null ? e.Value.ToString() : string.Empty;
            return d;
        }

        void Start(byte[] postData, Dictionary<string, string> headers)
        {
            string local = LocalPath(requestUrl);
            if (local != null)
            {
                try { result = File.ReadAllBytes(local); }
                catch (Exception e) { errorText = "Couldn't open file " + local + ": " + e.Message; }
                downloadProgress = 1f;
                done = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, requestUrl);
                    string contentType = null;
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
                            req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage resp = await Client.SendAsync(req).ConfigureAwait(false))
                    {
                        Dictionary<string, string> hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        hs["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        foreach (var h in resp.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (var h in resp.Content.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        headersIn = hs;
                        result = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!resp.IsSuccessStatusCode) errorText = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    errorText = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
                downloadProgress = 1f;
                done = true;
            });
        }

        internal static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                try { return new Uri(url).LocalPath; } catch (UriFormatException) { return url.Substring(7); }
            }
            if (url.StartsWith("jar:", StringComparison.OrdinalIgnoreCase))
            {
                int i = url.IndexOf("!/", StringComparison.Ordinal);
                return i >= 0 ? Path.Combine(Application.streamingAssetsPath, url.Substring(i + 2).Replace("assets/", string.Empty)) : null;
            }
            if (url.Contains("://")) return null;
            return url;
        }

        public override bool keepWaiting { get { return !done; } }
        public bool isDone { get { return done; } }
        public string url { get { return requestUrl; } }
        /// <summary>
        /// Nothing raises downloadProgress while a fetch runs, so progress stays 0 until the
        /// request ends and then jumps to 1, whereas Unity reports the share received as it
        /// arrives.
        /// </summary>
        public float progress { get { return done ? 1f : downloadProgress; } }
        /// <summary>
        /// uploadProgress is also 0 until the whole request ends, then 1, where Unity tracks how
        /// much of the body has been sent.
        /// </summary>
        public float uploadProgress { get { return done ? 1f : 0f; } }
        /// <summary>
        /// bytesDownloaded stays 0 until done, unlike Unity's count, which grows as data arrives.
        /// </summary>
        public int bytesDownloaded { get { return done ? result.Length : 0; } }
        public string error { get { return done ? errorText : null; } }
        public byte[] bytes { get { return done ? result : new byte[0]; } }
        public int size { get { return bytes.Length; } }
        public string text
        {
            get
            {
                if (!done) return string.Empty;
                byte[] b = result;
                int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, start, b.Length - start);
            }
        }
        public Dictionary<string, string> responseHeaders { get { return done ? headersIn : new Dictionary<string, string>(); } }
        public AssetBundle assetBundle { get { return done && errorText == null ? AssetBundle.LoadFromMemory(result) : null; } }
        public ThreadPriority threadPriority { get; set; }
        /// <summary>
        /// Dispose does nothing here, so a fetch under way runs to its end, whereas Unity's WWW
        /// disposes its underlying request.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// The version, CRC and hash are ignored and nothing is cached, so every call fetches
        /// again, unlike Unity, which keeps a downloaded asset bundle in its cache under that
        /// version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            if (s.Length == 0) return string.Empty;
            return System.Web.HttpUtility.UrlEncode(s, e ?? Encoding.UTF8);
        }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            return System.Web.HttpUtility.UrlDecode(s, e ?? Encoding.UTF8);
        }
    }
}
