// Stand-in for Unity's UnityEngine.WWW (outside code, not rebuilt): a real HTTP request through HttpClient that
// a coroutine can wait for; the UNITY_HOST_MAP setting points host names at this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Fetches a URL: GET without post data, POST with it. `yield return www` waits until the
    /// answer (or the error) is in.
    /// </summary>
    /// <remarks>
    /// The environment variable UNITY_HOST_MAP, e.g. "some.host=127.0.0.1:8080,other=127.0.0.1:9000",
    /// sends requests for a listed host to the address given instead. The stand-in services on this
    /// machine speak plain HTTP, so a mapped request uses http unless the address names a scheme
    /// ("other=https://127.0.0.1:9443"); without a port the URL's own port is kept.
    /// </remarks>
    public class WWW : CustomYieldInstruction
    {
        const string HostMapVariable = "UNITY_HOST_MAP";
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string m_Url;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        volatile bool m_Done;

        public WWW(string url) : this(url, null, null)
        {
        }

        /// <summary>
        /// A POST request of postData with these headers (Content-Type defaults to
        /// application/x-www-form-urlencoded); a GET when postData is null.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            HttpRequestMessage request;
            try
            {
                request = BuildRequest(MapHost(url), postData, headers);
            }
            catch (Exception e) when (e is UriFormatException || e is ArgumentException || e is FormatException)
            {
                Finish(new byte[0], e.Message);
                return;
            }
            Task.Run(() => Send(request));
        }

        /// <summary>The URL as the code gave it.</summary>
        public string url
        {
            get { return m_Url; }
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }

        /// <summary>The body of the answer; empty until done.</summary>
        public byte[] bytes
        {
            get { return m_Done ? m_Bytes : new byte[0]; }
        }

        /// <summary>The body as UTF-8 text; empty until done.</summary>
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>
        /// Null when the request succeeded; otherwise what went wrong ("404 Not Found", or why no
        /// answer came).
        /// </summary>
        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        static HttpRequestMessage BuildRequest(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        if (request.Content != null) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                    }
                    else if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                    {
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
            }
            return request;
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    string problem = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    Finish(body, problem);
                }
            }
            catch (Exception e)
            {
                Finish(new byte[0], e.InnerException != null ? e.InnerException.Message : e.Message);
            }
            finally
            {
                request.Dispose();
            }
        }

        void Finish(byte[] body, string problem)
        {
            m_Bytes = body;
            m_Error = problem;
            m_Done = true;
        }

        /// <summary>
        /// The URL with its host (and port, and scheme) replaced as UNITY_HOST_MAP says.
        /// </summary>
        static string MapHost(string url)
        {
            string map = Environment.GetEnvironmentVariable(HostMapVariable);
            if (string.IsNullOrEmpty(map)) return url;
            Uri uri = new Uri(url);
            foreach (string entry in map.Split(','))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                string host = entry.Substring(0, eq).Trim();
                if (!string.Equals(host, uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                string target = entry.Substring(eq + 1).Trim();
                string scheme = Uri.UriSchemeHttp;
                int sep = target.IndexOf("://", StringComparison.Ordinal);
                if (sep > 0)
                {
                    scheme = target.Substring(0, sep);
                    target = target.Substring(sep + 3);
                }
                UriBuilder builder = new UriBuilder(uri);
                builder.Scheme = scheme;
                int colon = target.LastIndexOf(':');
                if (colon > 0)
                {
                    builder.Host = target.Substring(0, colon);
                    builder.Port = int.Parse(target.Substring(colon + 1));
                }
                else
                {
                    builder.Host = target;
                    builder.Port = uri.Port;
                }
                return builder.Uri.AbsoluteUri;
            }
            return url;
        }
    }
}
