/*
 * Says whether a parameter goes in the URL path or the query string.
 */
namespace Qualetec.PartsTrader.Api.Utilities
{
    public enum RequestParameterType
    {
        Path,
        Query
    }
}
