// Stand-in for the Unity engine (UnityEngine): WWW does a real HTTP GET (or reads a file:// URL) in the background.
// With NUMER0N_HOST set, the game's web host names go to that address (as its socket client's do).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        volatile bool m_done;
        byte[] m_bytes;
        string m_error;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch(url, m_cancel.Token));
        }

        async Task Fetch(string address, CancellationToken token)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    m_bytes = await File.ReadAllBytesAsync(new Uri(address).LocalPath, token);
                else
                {
                    string host = Environment.GetEnvironmentVariable("NUMER0N_HOST");
                    if (!string.IsNullOrEmpty(host)) address = new UriBuilder(address) { Host = host }.Uri.AbsoluteUri;
                    using (HttpResponseMessage r = await s_http.GetAsync(address, token))
                    {
                        m_bytes = await r.Content.ReadAsByteArrayAsync(token);
                        if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
            }
            catch (Exception e) { m_error = e is OperationCanceledException ? "Aborted" : e.Message; }
            finally { m_done = true; }
        }

        public string url { get; private set; }
        public bool isDone { get { return m_done; } }
        // Null while loading and on success.
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done && m_bytes != null ? m_bytes : new byte[0]; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        // A blank texture named after the URL, sized from the image header; Unity's 8x8 "?" texture when the bytes are no image.
        public Texture2D texture
        {
            get
            {
                if (!m_done) return null;
                var size = Texture2D.ImageSize(m_bytes);
                return size == null ? new Texture2D("?", 8, 8) : new Texture2D(url, size.Value.w, size.Value.h);
            }
        }

        public void Dispose() { m_cancel.Cancel(); }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
