/*
 * Holds string constants for HTTP method verbs and content-type values, which can be passed as a
 * request's method and ContentType instead of writing the literals inline.
 */
namespace Qualetec.PartsTrader.Api.Http
{
    /// <summary>
    /// Provides Http consts
    /// </summary>
    public class HttpConsts
    {
        public const string Get = "GET";
        public const string Delete = "DELETE";
        public const string Put = "PUT";
        public const string Post = "POST";
        public const string Patch = "PATCH";
    }

    public class HttpContentType
    {
        public const string UrlEncoded = "application/x-www-form-urlencoded";
        public const string form_data = "application/form-data";
        public const string Json = "application/json";
    }
}
