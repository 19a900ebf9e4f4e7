/*
 * Serializable request that carries a set of employee ids and a single job id as DataContract
 * members.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindEmployeeJobRequest:RequestBase 
    {
        [DataMember]
        public System.Guid[] EmployeeIds { get; set; }
        [DataMember]
        public System.Guid JobId { get; set; }
    }
}
