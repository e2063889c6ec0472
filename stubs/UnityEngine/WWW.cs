// Stand-in for UnityEngine.WWW (Unity engine): a GET done at once, so a coroutine that yields it goes
// on at the next frame. The machine is offline but for itself: file:// URLs and addresses on this
// machine (127.0.0.1, localhost) are fetched; any other host fails as unresolvable.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
    public class WWW : CustomYieldInstruction {
        public WWW(string url) {
            this.url = url;
            byte[] bytes = new byte[0];
            try {
                Uri uri = new Uri(url);
                if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
                else if (!uri.IsLoopback) error = "Cannot resolve destination host";
                else using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
                    HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            } catch (Exception ex) {
                error = ex.Message;
            }
            text = Encoding.UTF8.GetString(bytes);
        }

        public string url { get; }
        public string text { get; }
        public string error { get; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
    }
}
