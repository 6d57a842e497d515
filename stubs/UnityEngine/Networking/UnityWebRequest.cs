// Stand-in for Unity's UnityWebRequest: really fetches with System.Net.Http on a background task; fails at once as a connection error when Application.internetReachability says the device is offline; the setting HostsVariable sends a host's requests to a local replacement server.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private static readonly List<UnityWebRequestAsyncOperation> pending = new List<UnityWebRequestAsyncOperation>();
        private static bool hooked;
        private readonly UnityWebRequest request;
        public new bool isDone => request.isDone;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) : base(() => { })
        {
            this.request = request;
            pending.Add(this);
            if (!hooked) { hooked = true; Engine.OnFrame += Frame; }
        }

        // The engine's own isDone, which a coroutine waits on, follows at the first frame after the fetch ends.
        private static void Frame()
        {
            foreach (var op in pending.ToArray())
                if (op.request.isDone)
                {
                    while (!op.Tick()) { }
                    pending.Remove(op);
                }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private readonly string url;
        private CancellationTokenSource cancel;
        private volatile bool finished;

        /// <summary>Seconds; 0 means no limit.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public bool isDone => finished;

        /// <summary>Stand-in only: the environment variable ("host=http://127.0.0.1:port;...") that sends a host's requests to a local replacement server.</summary>
        public const string HostsVariable = "UNITY_WEBREQUEST_HOSTS";

        private UnityWebRequest(string url) => this.url = Redirect(url);

        private static string Redirect(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) return url;
            foreach (string pair in (Environment.GetEnvironmentVariable(HostsVariable) ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = pair.Split('=', 2);
                if (p.Length == 2 && p[0].Trim() == uri.Host) return p[1].Trim().TrimEnd('/') + uri.PathAndQuery;
            }
            return url;
        }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            // Unity does not consult internetReachability before sending; this stub fails the
            // request at once without any network attempt.
            if (Application.internetReachability == NetworkReachability.NotReachable) Finish(Result.ConnectionError, "Cannot resolve destination host");
            else
            {
                cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
                Task.Run(() => Fetch(cancel.Token));
            }
            return op;
        }

        private async Task Fetch(CancellationToken token)
        {
            try
            {
                using HttpResponseMessage response = await client.GetAsync(url, token);
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync(token);
                if (response.IsSuccessStatusCode) Finish(Result.Success, null);
                else Finish(Result.ProtocolError, $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}");
            }
            catch (OperationCanceledException) { Finish(Result.ConnectionError, timeout > 0 ? "Request timeout" : "Request aborted"); }
            catch (Exception e) { Finish(Result.ConnectionError, e.InnerException?.Message ?? e.Message); }
        }

        private void Finish(Result r, string err)
        {
            lock (downloadHandler)
            {
                if (finished) return;
                result = r; error = err;
                finished = true;
            }
        }

        public void Dispose()
        {
            cancel?.Cancel();
            Finish(Result.ConnectionError, "Request aborted");
        }
    }
}
