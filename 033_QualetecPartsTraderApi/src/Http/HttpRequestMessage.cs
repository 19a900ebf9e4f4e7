/*
 * Wraps a single HTTP request made with HttpWebRequest. The constructor fixes the method and base
 * URI, callers then fill in properties, headers and query values, and Send builds and runs the
 * request. Send merges QueryStrings into the URI, copies Host, ContentType and ContentLength,
 * applies Headers, writes Content as UTF-8 and then fetches the response. Error status codes come
 * back as normal responses instead of exceptions, so callers must check StatusCode.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Reflection;
using System.Text;

namespace Qualetec.PartsTrader.Api.Http
{
    /// <summary>
    /// Provides a Http request wrapper
    /// </summary>
    public class HttpRequestMessage
    {
        private string httpMethod;
        private string serverUrl;
        private WebHeaderCollection requestHeaders;
        private NameValueCollection queryStrings;
        private Uri requestUri;

        /// <summary>
        /// http request constructor
        /// </summary>
        /// <param name="httpMethod">http request method</param>
        /// <param name="serverUrl">server url</param>
        /// <exception cref="ArgumentNullException">httpMethod is null or empty or serverUrl is null or empty</exception>
        public HttpRequestMessage(string httpMethod, string serverUrl)
        {
            if (string.IsNullOrWhiteSpace(httpMethod))
            {
                throw new ArgumentNullException("httpMethod");
            }
            if (string.IsNullOrWhiteSpace(serverUrl))
            {
                throw new ArgumentNullException("serverUrl");
            }

            this.httpMethod = httpMethod;
            // Uri(string) throws UriFormatException for a relative or malformed URL, so anything
            // past the whitespace check is rejected here.
            this.requestUri = new Uri(serverUrl);
            this.requestHeaders = new WebHeaderCollection();
            this.queryStrings = new NameValueCollection();
        }

        /// <summary>
        /// Content string
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// Destination host
        /// </summary>
        public string Host { get; set; }
        /// <summary>
        /// Content type identifier
        /// </summary>
        public string ContentType { get; set; }
        /// <summary>
        /// Content length
        /// </summary>
        public long? ContentLength { get; set; }
        /// <summary>
        /// Http headers
        /// </summary>
        public WebHeaderCollection Headers
        {
            get { return this.requestHeaders; }
        }

        /// <summary>
        /// Query string
        /// </summary>
        public NameValueCollection QueryStrings
        {
            get { return this.queryStrings; }
        }

        /// <summary>
        /// Destination ressource
        /// </summary>
        public Uri RequestUri
        {
            get { return this.requestUri; }
            // Replacing the URI keeps any QueryStrings already added, because they are merged only
            // when Send runs.
            set { this.requestUri = value; }
        }

        /// <summary>
        /// Send the  http request
        /// </summary>
        /// <returns>Http response</returns>
        public HttpWebResponse Send()
        {
            var request = (HttpWebRequest)WebRequest.Create(BuildRequestUri());
            request.Method = this.httpMethod;
            if (!string.IsNullOrWhiteSpace(Host))
            {
                request.Host = Host;
            }
            request.ContentType = this.ContentType;
            // A value set here is overwritten below whenever Content is non-blank.
            if (ContentLength.HasValue)
            {
                request.ContentLength = ContentLength.Value;
            }

            // Runs after the property copies, so a Content-Type or Host entry in Headers that
            // falls back to TrySetHeader overrides the values set above.
            InitHeaders(request);

            // Content that is null, empty or whitespace-only sends no body.
            if (!string.IsNullOrWhiteSpace(Content))
            {
                byte[] data = Encoding.UTF8.GetBytes(Content);
                // Counts bytes, not characters: "é" is one character but two UTF-8 bytes.
                request.ContentLength = data.Length;

                // Opening the request stream comes after all headers are set, because
                // HttpWebRequest rejects header changes once the stream is open.
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }

            return (HttpWebResponse)GetResponseWithoutError(request);
        }

        private Uri BuildRequestUri()
        {
            // With no added query values, the base URI is returned unchanged, including any query
            // it already has.
            if (queryStrings.Count == 0)
            {
                return requestUri;
            }
            var builder = new UriBuilder(requestUri);
            var query = new StringBuilder(builder.Query.TrimStart('?'));
            foreach (string key in queryStrings.AllKeys)
            {
                // A key with no values yields one null value, so it is still emitted as "key=".
                foreach (string value in queryStrings.GetValues(key) ?? new string[1])
                {
                    if (query.Length > 0) query.Append('&');
                    // A null key emits the bare value with no '=', e.g. "x=1&v".
                    if (key != null) query.Append(Uri.EscapeDataString(key)).Append('=');
                    query.Append(Uri.EscapeDataString(value ?? string.Empty));
                }
            }
            builder.Query = query.ToString();
            return builder.Uri;
        }

        private void InitHeaders(HttpWebRequest request)
        {
            foreach (string key in Headers.AllKeys)
            {
                try
                {
                    // Add throws ArgumentException for restricted headers such as Content-Type or
                    // User-Agent, which HttpWebRequest only accepts through its properties.
                    request.Headers.Add(key, Headers[key]);
                }
                catch (ArgumentException)
                {
                    TrySetHeader(request, key, Headers[key]);
                }
            }
        }

        private void TrySetHeader(HttpWebRequest request, string key, string value)
        {
            try
            {
                // Strips hyphens and matches the name case-insensitively, so "User-Agent" maps to
                // UserAgent. A header whose property is not a string, such as Content-Length,
                // fails in SetValue and is dropped by the catch.
                var propertyInfo = request.GetType().GetProperty(key.Replace("-", string.Empty),
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (propertyInfo != null && propertyInfo.CanWrite)
                {
                    propertyInfo.SetValue(request, value, null);
                }
            }
            catch (Exception) //just ignore all exceptions and discard headers
            {
            }
        }

        /// <summary>
        /// Only failures that carry a response, such as 404 or 500, are returned. Timeouts and DNS
        /// errors have no response and still throw.
        /// </summary>
        private WebResponse GetResponseWithoutError(WebRequest request)
        {
            try
            {
                return request.GetResponse();
            }
            catch (WebException w) when (w.Response != null)
            {
                return w.Response;
            }
        }
    }
}
