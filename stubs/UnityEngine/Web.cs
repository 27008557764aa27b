// Stand-in for Unity's WWW download: file:// and loopback http addresses are really fetched;
// any other host fails at once with an error and no connection is attempted.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    static class WebFetch
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        internal static bool IsAllowed(string url, out Uri uri)
        {
            if (!Uri.TryCreate(url ?? "", UriKind.Absolute, out uri)) return false;
            return uri.IsFile || ((uri.Scheme == "http" || uri.Scheme == "https") && uri.IsLoopback);
        }

        /// <summary>
        /// The fetch; the task gives the bytes or throws with the error text. Game time is simulated, so
        /// the fetch is done before the request is handed back: it is over by the next frame.
        /// </summary>
        internal static Task<byte[]> Get(string url, HttpContent body)
        {
            var task = Start(url, body);
            try { task.Wait(client.Timeout); } catch (AggregateException) { }
            return task;
        }

        static Task<byte[]> Start(string url, HttpContent body)
        {
            if (!IsAllowed(url, out var uri))
                return Task.FromException<byte[]>(new Exception("Cannot resolve destination host (" + (uri?.Host ?? url) + " is not reachable from here)"));
            if (uri.IsFile)
            {
                string path = "/" + Uri.UnescapeDataString(url.Substring("file:".Length).TrimStart('/'));
                return Task.Run(() => File.ReadAllBytes(path));
            }
            return Task.Run(async () =>
            {
                var response = body == null ? await client.GetAsync(uri) : await client.PostAsync(uri, body);
                var bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) throw new HttpRequestException("HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase);
                return bytes;
            });
        }

        internal static string Error(Task t)
        {
            var e = t.Exception?.InnerException ?? t.Exception;
            return e is FileNotFoundException || e is DirectoryNotFoundException ? "Cannot open file: " + e.Message : e?.Message;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<byte[]> task;
        public string url { get; }
        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = WebFetch.Get(url, form?.Content());
        }
        public WWW(string url, byte[] postData) { this.url = url; task = WebFetch.Get(url, new ByteArrayContent(postData ?? new byte[0])); }
        public bool isDone { get { return task.IsCompleted; } }
        public override bool keepWaiting { get { return !task.IsCompleted; } }
        public float progress { get { return isDone ? 1 : 0; } }
        public string error { get { return task.IsCompleted && task.IsFaulted ? WebFetch.Error(task) : null; } }
        public byte[] bytes { get { return task.IsCompleted && !task.IsFaulted ? task.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                if (!isDone || task.IsFaulted) return null;
                var t = new Texture2D(2, 2) { name = url };
                t.LoadImage(bytes);
                return t;
            }
        }
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }

    public class WWWForm
    {
        readonly MultipartFormDataContent content = new MultipartFormDataContent();
        public void AddField(string fieldName, string value) { content.Add(new StringContent(value ?? ""), fieldName); }
        public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            content.Add(new ByteArrayContent(contents ?? new byte[0]), fieldName, fileName ?? fieldName);
        }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, fieldName, null); }
        internal HttpContent Content() { return content; }
    }
}
