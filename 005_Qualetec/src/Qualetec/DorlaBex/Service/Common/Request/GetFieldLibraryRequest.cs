/*
 * Declares no members, so it serializes with just SessionId.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class GetFieldLibraryRequest : RequestBase
    {
    }
}
