// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequest, really sending with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbCREATE = "CREATE";
        public const string kHttpVerbDELETE = "DELETE";

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        volatile bool done;
        bool sent;
        UnityWebRequestAsyncOperation operation;

        public string url { get; set; }
        public Uri uri { get { return new Uri(url); } set { url = value != null ? value.ToString() : null; } }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; } = true;
        public int redirectLimit { get; set; } = 32;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return done; } }
        public bool isNetworkError { get { return done && result == Result.ConnectionError; } }
        public bool isHttpError { get { return done && result == Result.ProtocolError; } }
        public Result result { get; private set; } = Result.InProgress;
        public float downloadProgress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public ulong downloadedBytes { get { return downloadHandler != null && downloadHandler.data != null ? (ulong)downloadHandler.data.Length : 0ul; } }
        public ulong uploadedBytes { get { return done && uploadHandler != null && uploadHandler.data != null ? (ulong)uploadHandler.data.Length : 0ul; } }
        public bool isModifiable { get { return !sent; } }

        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { this.uri = uri; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }
        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData ?? string.Empty)); }
        public static UnityWebRequest Post(string uri, string postData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            byte[] b = Encoding.UTF8.GetBytes(WWWTranscoder(postData));
            r.uploadHandler = new UploadHandlerRaw(b) { contentType = "application/x-www-form-urlencoded" };
            return r;
        }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            r.uploadHandler = new UploadHandlerRaw(formData.data);
            foreach (KeyValuePair<string, string> h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            WWWForm f = new WWWForm();
            foreach (KeyValuePair<string, string> kv in formFields) f.AddField(kv.Key, kv.Value);
            return Post(uri, f);
        }
        public static UnityWebRequest GetAssetBundle(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, 0u), null); }
        public static UnityWebRequest GetAssetBundle(string uri, uint crc) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, crc), null); }
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) { return GetAssetBundle(uri, crc); }

        static string WWWTranscoder(string s) { return s ?? string.Empty; }
        public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
        public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }

        public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }
        public string GetRequestHeader(string name) { string v; return requestHeaders.TryGetValue(name, out v) ? v : null; }
        public string GetResponseHeader(string name) { string v; return responseHeaders.TryGetValue(name, out v) ? v : null; }
        public Dictionary<string, string> GetResponseHeaders() { return done ? new Dictionary<string, string>(responseHeaders) : null; }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (sent) return operation;
            sent = true;
            operation = new UnityWebRequestAsyncOperation(this);
            string local = WWW.LocalPath(url);
            if (local != null)
            {
                try { Finish(200, File.ReadAllBytes(local), null); }
                catch (Exception e) { Finish(0, null, "Cannot connect to destination host: " + e.Message); }
                return operation;
            }
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), url);
                    string contentType = uploadHandler != null ? uploadHandler.contentType : null;
                    foreach (KeyValuePair<string, string> h in requestHeaders)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
                        req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    if (uploadHandler != null && uploadHandler.data != null)
                    {
                        req.Content = new ByteArrayContent(uploadHandler.data);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/octet-stream");
                    }
                    using (System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource())
                    {
                        if (timeout > 0) cts.CancelAfter(TimeSpan.FromSeconds(timeout));
                        using (HttpResponseMessage resp = await WWW.Client.SendAsync(req, cts.Token).ConfigureAwait(false))
                        {
                            Dictionary<string, string> hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            foreach (var h in resp.Headers) hs[h.Key] = string.Join(", ", h.Value);
                            foreach (var h in resp.Content.Headers) hs[h.Key] = string.Join(", ", h.Value);
                            responseHeaders = hs;
                            byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                            Finish((long)resp.StatusCode, body, null);
                        }
                    }
                }
                catch (OperationCanceledException) { Finish(0, null, "Request timeout"); }
                catch (Exception e) { Finish(0, null, e.InnerException != null ? e.InnerException.Message : e.Message); }
            });
            return operation;
        }

        void Finish(long code, byte[] body, string err)
        {
            responseCode = code;
            if (err != null) { error = err; result = Result.ConnectionError; }
            else if (code >= 400) { error = "HTTP/1.1 " + code; result = Result.ProtocolError; }
            else result = Result.Success;
            if (downloadHandler != null && body != null) downloadHandler.Receive(body);
            done = true;
            operation.MarkDone();
        }

        public void Abort()
        {
            if (done) return;
            error = "Request aborted";
            result = Result.ConnectionError;
            done = true;
            if (operation != null) operation.MarkDone();
        }

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose && downloadHandler != null) downloadHandler.Dispose();
            if (disposeUploadHandlerOnDispose && uploadHandler != null) uploadHandler.Dispose();
        }
    }
}
