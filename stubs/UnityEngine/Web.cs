// Stand-in for Unity's WWW download: file:// and loopback http addresses are really fetched;
// any other host fails at once with an error and no connection is attempted.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;
        public string url { get; }

        /// <summary>Game time is simulated, so the fetch is done here: it is over by the next frame.</summary>
        public WWW(string url)
        {
            this.url = url;
            task = Fetch(url);
            // Unity's WWW starts the download and returns at once. Here the constructor blocks
            // until the fetch ends or ten seconds pass, and a failure stays in the task for error
            // to report.
            try { task.Wait(client.Timeout); } catch (AggregateException) { }
        }

        static Task<byte[]> Fetch(string url)
        {
            if (!Uri.TryCreate(url ?? "", UriKind.Absolute, out var uri) || !(uri.IsFile || (uri.Scheme.StartsWith("http") && uri.IsLoopback)))
                return Task.FromException<byte[]>(new Exception("Cannot resolve destination host (" + (uri?.Host ?? url) + " is not reachable from here)"));
            if (uri.IsFile)
            {
                string path = "/" + Uri.UnescapeDataString(url.Substring("file:".Length).TrimStart('/'));
                return Task.Run(() => File.ReadAllBytes(path));
            }
            return Task.Run(async () =>
            {
                var response = await client.GetAsync(uri);
                if (!response.IsSuccessStatusCode) throw new HttpRequestException("HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync();
            });
        }

        public override bool keepWaiting { get { return !task.IsCompleted; } }
        public string error
        {
            get
            {
                var e = task.Exception?.InnerException;
                return e == null ? null : e is IOException ? "Cannot open file: " + e.Message : e.Message;
            }
        }
        public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return task.IsCompletedSuccessfully ? new Texture2D { name = url, data = bytes } : null; } }
        public void Dispose() { }
    }
}
