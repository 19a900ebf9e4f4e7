/*
 * Serializable request that names one privilege by an integer id rather than a Guid.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindPrivilegeRequest: RequestBase
    {
        [DataMember]
        public int PrivilegeId { get; set; }
    }
}
