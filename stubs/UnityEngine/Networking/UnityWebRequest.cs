// Stand-in for Unity's UnityWebRequest: really fetches with System.Net.Http on a background task; fails at once as a connection error when Application.internetReachability says the device is offline.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes = new byte[0];
        public byte[] data => bytes;
        public string text => Encoding.UTF8.GetString(bytes);
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] bytes;
        public byte[] data => bytes;
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) => bytes = data;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private static readonly List<UnityWebRequestAsyncOperation> pending = new List<UnityWebRequestAsyncOperation>();
        private static bool hooked;
        public UnityWebRequest webRequest { get; }
        public new bool isDone => webRequest.isDone;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) : base(() => { })
        {
            webRequest = request;
            lock (pending)
            {
                pending.Add(this);
                if (!hooked) { hooked = true; Engine.OnFrame += Frame; }
            }
        }

        // The engine's own isDone (what a coroutine waits on) follows on the next frame after the fetch ends.
        private static void Frame()
        {
            UnityWebRequestAsyncOperation[] now;
            lock (pending) now = pending.ToArray();
            foreach (var op in now)
                if (op.webRequest.isDone)
                {
                    while (!op.Tick()) { }
                    lock (pending) pending.Remove(op);
                }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbDELETE = "DELETE", kHttpVerbHEAD = "HEAD";
        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        private readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private CancellationTokenSource cancel;
        private volatile bool finished;

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        /// <summary>Seconds; 0 means no limit.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone => finished;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public float downloadProgress => finished ? 1f : 0f;
        public float uploadProgress => finished ? 1f : 0f;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) => this.url = url;
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        public static UnityWebRequest Post(string uri, string postData)
            => new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = "application/x-www-form-urlencoded" });
        public static UnityWebRequest Put(string uri, string bodyData)
            => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData ?? "")));

        public void SetRequestHeader(string name, string value) => headers[name] = value;
        public string GetRequestHeader(string name) => headers.TryGetValue(name, out string v) ? v : null;
        public string GetResponseHeader(string name) => responseHeaders.TryGetValue(name, out string v) ? v : null;
        public Dictionary<string, string> GetResponseHeaders() => new Dictionary<string, string>(responseHeaders);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            if (Application.internetReachability == NetworkReachability.NotReachable) { Finish(Result.ConnectionError, "Cannot resolve destination host"); return op; }
            cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            Task.Run(() => Fetch(cancel.Token));
            return op;
        }

        private async Task Fetch(CancellationToken token)
        {
            try
            {
                using var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler?.data != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data);
                    if (uploadHandler.contentType != null) message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (var h in headers)
                    if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value)) message.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using HttpResponseMessage response = await client.SendAsync(message, token);
                byte[] body = await response.Content.ReadAsByteArrayAsync(token);
                responseCode = (long)response.StatusCode;
                foreach (var h in response.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
                foreach (var h in response.Content.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
                if (downloadHandler != null) { downloadHandler.bytes = body; downloadHandler.isDone = true; }
                if (response.IsSuccessStatusCode) Finish(Result.Success, null);
                else Finish(Result.ProtocolError, $"HTTP/1.1 {responseCode} {response.ReasonPhrase}");
            }
            catch (OperationCanceledException) { Finish(Result.ConnectionError, token.IsCancellationRequested && timeout > 0 ? "Request timeout" : "Request aborted"); }
            catch (Exception e) { Finish(Result.ConnectionError, e.InnerException?.Message ?? e.Message); }
        }

        private void Finish(Result r, string err)
        {
            lock (headers)
            {
                if (finished) return;
                result = r; error = err;
                finished = true;
            }
        }

        public void Abort() { cancel?.Cancel(); Finish(Result.ConnectionError, "Request aborted"); }
        public void Dispose() { if (!finished) Abort(); }
    }
}
