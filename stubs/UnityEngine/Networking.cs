// Stand-in for UnityEngine.WWW and UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Http
    {
        static readonly HttpClient client = new HttpClient();
        internal static readonly List<Task> inFlight = new List<Task>();

        internal sealed class Result
        {
            public byte[] data = new byte[0];
            public long code;
            public string error;
        }

        internal static Task<Result> Send(string url, byte[] postData, string contentType)
        {
            Task<Result> task = Run(url, postData, contentType);
            lock (inFlight) inFlight.Add(task);
            return task;
        }

        static async Task<Result> Run(string url, byte[] postData, string contentType)
        {
            var r = new Result();
            try
            {
                HttpResponseMessage resp;
                if (postData == null) resp = await client.GetAsync(url).ConfigureAwait(false);
                else
                {
                    var content = new ByteArrayContent(postData);
                    content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    resp = await client.PostAsync(url, content).ConfigureAwait(false);
                }
                r.code = (long)resp.StatusCode;
                r.data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!resp.IsSuccessStatusCode) r.error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { r.error = e.InnerException?.Message ?? e.Message; }
            return r;
        }

        // a frame waits (at most one time step) for the requests still in flight, so replies land in a steady frame
        internal static void Settle()
        {
            Task[] pending;
            lock (inFlight) { inFlight.RemoveAll(t => t.IsCompleted); pending = inFlight.ToArray(); }
            if (pending.Length > 0) Task.WaitAll(pending, TimeSpan.FromSeconds(EngineLoop.Step));
        }

        internal static string Text(byte[] data)
        {
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<Http.Result> task;
        public WWW(string url) { this.url = url; task = Http.Send(url, null, null); }
        public WWW(string url, byte[] postData) { this.url = url; task = Http.Send(url, postData, "application/x-www-form-urlencoded"); }

        public string url { get; }
        public bool isDone => task.IsCompleted;
        /// <summary>
        /// Jumps from 0 to 1 in this stub, whereas Unity reports fractional progress while the
        /// download runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? task.Result.error : null;
        public byte[] bytes => isDone ? task.Result.data : new byte[0];
        public string text => isDone ? Http.Text(task.Result.data) : "";
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];
        public byte[] data => bytes;
        public string text => Http.Text(bytes);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly byte[] postData;
        readonly string contentType;
        Task<Http.Result> task;

        UnityWebRequest(string url, byte[] postData, string contentType) { this.url = url; this.postData = postData; this.contentType = contentType; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null, null);
        public static UnityWebRequest Post(string uri, string postData) =>
            new UnityWebRequest(uri, Encoding.UTF8.GetBytes(postData ?? ""), "application/x-www-form-urlencoded");

        public string url { get; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone => task != null && task.IsCompleted;
        public string error => isDone ? task.Result.error : null;
        public long responseCode => isDone ? task.Result.code : 0;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            task = Http.Send(url, postData, contentType);
            task.ContinueWith(t => { downloadHandler.bytes = t.Result.data; op.progress = 1f; op.isDone = true; }, TaskContinuationOptions.ExecuteSynchronously);
            return op;
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity's Dispose aborts the request and releases its
        /// resources.
        /// </summary>
        public void Dispose() { }
    }
}
