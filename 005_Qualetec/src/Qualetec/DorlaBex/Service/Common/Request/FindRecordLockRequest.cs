/*
 * Serializable request that names a record by its Guid id to look up its lock.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindRecordLockRequest:RequestBase 
    {
        [DataMember]
        public System.Guid RecordId { get; set; }
    }
}
