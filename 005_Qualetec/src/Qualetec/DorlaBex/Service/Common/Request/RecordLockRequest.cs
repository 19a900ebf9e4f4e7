/*
 * Carries a single RecordLockId.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class RecordLockRequest : RequestBase
    {
        [DataMember] 
        public Guid RecordLockId { get; set; }
    }
}
