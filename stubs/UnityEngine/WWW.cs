// Stand-in for the Unity engine: WWW, the (obsolete) web request the scripts use, over a real HTTP client.
// http(s) URLs run on System.Net.Http.HttpClient on a background task started by the constructor (GET
// without body, POST with body and headers); the frame loop sees isDone flip when the response has
// arrived. file:// URLs are read from disk at once. `yield return www` waits until it is done
// (CustomYieldInstruction). LoadFromCacheOrDownload keeps no cache: it fetches the URL each time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler
        {
            UseCookies = false,
            AutomaticDecompression = System.Net.DecompressionMethods.All
        });

        static int s_Pending;

        /// <summary>For the host: whether any request is still waiting for its answer.</summary>
        public static bool AnyPending { get { return Volatile.Read(ref s_Pending) > 0; } }

        readonly string m_Url;
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_IsDone;
        volatile float m_Progress;
        byte[] m_Bytes;
        string m_Error;
        string m_Charset;
        AssetBundle m_AssetBundle;
        bool m_AssetBundleMade;
        bool m_Disposed;

        /// <summary>GET the URL.</summary>
        public WWW(string url) : this(url, (byte[])null, null) { }

        /// <summary>POST the data with the given headers, or GET with them when the data is null.</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url ?? "";
            if (IsFileUrl(m_Url)) { ReadFile(); return; }

            HttpRequestMessage request;
            try { request = MakeRequest(m_Url, postData, headers); }
            catch (Exception e) { Finish(null, e.Message); return; }
            Interlocked.Increment(ref s_Pending);
            Task.Run(() => Send(request));
        }

        public bool isDone { get { return m_IsDone; } }

        /// <summary>How much of the response has arrived, 0 to 1 (1 once done).</summary>
        public float progress { get { return m_IsDone ? 1f : m_Progress; } }

        /// <summary>Null when the request succeeded; else "404 Not Found"-style status text or the failure's message.</summary>
        public string error { get { return m_IsDone ? m_Error : null; } }

        public byte[] bytes
        {
            get
            {
                if (!WaitDoneOrComplain()) return new byte[0];
                return m_Bytes ?? new byte[0];
            }
        }

        /// <summary>The response as text: the charset the server named, else UTF-8 (a leading byte-order mark dropped).</summary>
        public string text
        {
            get
            {
                if (!WaitDoneOrComplain() || m_Bytes == null) return "";
                Encoding enc = Encoding.UTF8;
                if (!string.IsNullOrEmpty(m_Charset))
                {
                    try { enc = Encoding.GetEncoding(m_Charset.Trim('"')); } catch (ArgumentException) { }
                }
                string s = enc.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        /// <summary>The response as a bundle of the stand-in's plain format (see AssetBundle.cs); null after an error or for an empty response.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!WaitDoneOrComplain()) return null;
                if (!m_AssetBundleMade)
                {
                    m_AssetBundleMade = true;
                    if (m_Error == null && m_Bytes != null && m_Bytes.Length > 0)
                        m_AssetBundle = new AssetBundle(BundleName(m_Url), m_Bytes);
                    else
                        Debug.LogError("The AssetBundle '" + m_Url + "' couldn't be loaded: " + (m_Error ?? "the response is empty"));
                }
                return m_AssetBundle;
            }
        }

        public override bool keepWaiting { get { return !m_IsDone; } }

        /// <summary>Ends the request if it is still running and releases it.</summary>
        public void Dispose()
        {
            if (m_Disposed) return;
            m_Disposed = true;
            if (!m_IsDone) m_Cancel.Cancel();
        }

        /// <summary>Escapes the text for a URL: spaces become '+', other reserved characters %xx of their UTF-8 bytes.</summary>
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            if (s.Length == 0) return "";
            const string hex = "0123456789abcdef";
            var sb = new StringBuilder(s.Length * 2);
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!*'()".IndexOf(c) >= 0)
                    sb.Append(c);
                else if (c == ' ')
                    sb.Append('+');
                else
                    sb.Append('%').Append(hex[b >> 4]).Append(hex[b & 15]);
            }
            return sb.ToString();
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }

        // ---- the request ----

        static bool IsFileUrl(string url) { return url.StartsWith("file:", StringComparison.OrdinalIgnoreCase); }

        void ReadFile()
        {
            string path = FilePath(m_Url);
            try { Finish(File.ReadAllBytes(path), null); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                Finish(null, "Couldn't open file " + path);
            }
        }

        /// <summary>The disk path of a file URL: file:///abs/path, file://localhost/abs/path, file://C:/path, %xx escapes allowed.</summary>
        static string FilePath(string url)
        {
            string rest = url.Substring("file:".Length);
            if (rest.StartsWith("//")) rest = rest.Substring(2);
            if (rest.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase)) rest = rest.Substring("localhost".Length);
            // "file:///C:/x" leaves "/C:/x"
            if (rest.Length > 2 && rest[0] == '/' && rest[2] == ':' && char.IsLetter(rest[1])) rest = rest.Substring(1);
            if (File.Exists(rest)) return rest;
            string unescaped = Uri.UnescapeDataString(rest);
            return File.Exists(unescaped) ? unescaped : rest;
        }

        static HttpRequestMessage MakeRequest(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, new Uri(url, UriKind.Absolute));
            if (postData != null) request.Content = new ByteArrayContent(postData);
            bool contentTypeSet = false;
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (string.IsNullOrEmpty(h.Key)) continue;
                    if (request.Headers.TryAddWithoutValidation(h.Key, h.Value)) continue;
                    // Content headers (Content-Type and the like) belong to the body; without a body they are dropped.
                    if (request.Content != null)
                    {
                        request.Content.Headers.Remove(h.Key);
                        if (request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value)
                            && string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            contentTypeSet = true;
                    }
                }
            }
            if (request.Content != null && !contentTypeSet)
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            return request;
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (request)
                using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token).ConfigureAwait(false))
                {
                    long? total = response.Content.Headers.ContentLength;
                    m_Charset = response.Content.Headers.ContentType?.CharSet;
                    var body = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync(m_Cancel.Token).ConfigureAwait(false))
                    {
                        var buffer = new byte[81920];
                        int read;
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token).ConfigureAwait(false)) > 0)
                        {
                            body.Write(buffer, 0, read);
                            if (total > 0) m_Progress = Math.Min(0.99f, (float)body.Length / total.Value);
                        }
                    }
                    int status = (int)response.StatusCode;
                    string err = status >= 400 ? (status + " " + (response.ReasonPhrase ?? "")).Trim() : null;
                    Finish(body.ToArray(), err);
                }
            }
            catch (OperationCanceledException) when (m_Cancel.IsCancellationRequested)
            {
                Finish(null, "Request aborted");
            }
            catch (Exception e)
            {
                Finish(null, string.IsNullOrEmpty(e.Message) ? e.GetType().Name : e.Message);
            }
            finally { Interlocked.Decrement(ref s_Pending); }
        }

        void Finish(byte[] body, string err)
        {
            m_Bytes = body;
            m_Error = err;
            m_Progress = 1f;
            m_IsDone = true;
        }

        bool WaitDoneOrComplain()
        {
            if (m_IsDone) return true;
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
            return false;
        }

        static string BundleName(string url)
        {
            string path = url;
            int cut = path.IndexOfAny(new[] { '?', '#' });
            if (cut >= 0) path = path.Substring(0, cut);
            int slash = path.LastIndexOfAny(new[] { '/', '\\' });
            return slash >= 0 ? path.Substring(slash + 1) : path;
        }
    }
}
