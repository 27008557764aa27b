// Stand-in for UnityEngine.Networking: UnityWebRequest fetches file:// and loopback http
// addresses for real; any other host fails at once. NetworkIdentity (UNet) has no connection here.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : System.IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        Task<byte[]> task;
        readonly HttpContent body;
        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public int timeout { get; set; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; downloadHandler = new DownloadHandlerBuffer(); }
        UnityWebRequest(string url, string method, HttpContent body) : this(url, method) { this.body = body; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }
        public static UnityWebRequest Post(string uri, WWWForm form) { return new UnityWebRequest(uri, "POST", form?.Content()); }
        public static UnityWebRequest Post(string uri, string data) { return new UnityWebRequest(uri, "POST", new StringContent(data ?? "")); }
        public void SetRequestHeader(string name, string value) { }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task = WebFetch.Get(url, body);
            downloadHandler.source = task;
            return new UnityWebRequestAsyncOperation(this);
        }
        public bool isDone { get { return task != null && task.IsCompleted; } }
        public bool isNetworkError { get { return isDone && task.IsFaulted; } }
        public bool isHttpError { get { return false; } }
        public Result result { get { return !isDone ? Result.InProgress : task.IsFaulted ? Result.ConnectionError : Result.Success; } }
        public string error { get { return isDone && task.IsFaulted ? WebFetch.Error(task) : null; } }
        public long responseCode { get { return isDone && !task.IsFaulted ? 200 : 0; } }
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; doneWhen = () => request.isDone; }
    }

    public class DownloadHandler
    {
        internal Task<byte[]> source;
        public byte[] data { get { return source != null && source.IsCompleted && !source.IsFaulted ? source.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(data); return t; } }
        public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }
    }
    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            var r = UnityWebRequest.Get(uri);
            r.downloadHandler = new DownloadHandlerTexture();
            return r;
        }
    }

    public class NetworkConnection { public string address { get; set; } }
    public class NetworkIdentity : Behaviour
    {
        /// <summary>A UNet client's connection; there is none outside a UNet server.</summary>
        public NetworkConnection connectionToClient { get { return null; } }
    }
}
