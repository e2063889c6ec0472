// Stand-in for UnityEngine.WWW (Unity engine): a GET, or a POST when there is a body, done at once,
// so a coroutine that yields it goes on at the next frame and a run repeats. The machine is offline
// but for itself: file:// URLs and addresses on this machine (127.0.0.1, localhost) are fetched; any
// other host fails as unresolvable. responseHeaders holds "STATUS" ("HTTP/1.1 200 OK") as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
    public class WWW : CustomYieldInstruction {
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
            responseHeaders = new Dictionary<string, string>();
            byte[] bytes = new byte[0];
            try {
                Uri uri = new Uri(url);
                if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
                else if (!uri.IsLoopback) error = "Cannot resolve destination host";
                else bytes = Fetch(uri, postData, headers ?? new Dictionary<string, string>());
            } catch (TaskCanceledException) {
                error = "Request timed out";
            } catch (Exception ex) {
                error = ex.Message;
            }
            text = Encoding.UTF8.GetString(bytes);
        }

        byte[] Fetch(Uri uri, byte[] postData, Dictionary<string, string> headers) {
            using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri)) {
                if (postData != null) {
                    request.Content = new ByteArrayContent(postData);
                    if (headers.TryGetValue("Content-Type", out string type)) request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                }
                foreach (KeyValuePair<string, string> h in headers.Where(h => h.Key != "Content-Type")) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage response = Client.SendAsync(request).GetAwaiter().GetResult()) {
                    responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat(response.Content.Headers)) responseHeaders[h.Key] = string.Join(",", h.Value);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    return response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
        }

        public string text { get; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; }
        public override bool keepWaiting { get { return false; } }
    }
}
