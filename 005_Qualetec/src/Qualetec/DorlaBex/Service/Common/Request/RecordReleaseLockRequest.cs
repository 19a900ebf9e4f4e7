/*
 * Carries one RecordLockId, the same shape as RecordLockRequest.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class RecordReleaseLockRequest : RequestBase
    {
        [DataMember] 
        public Guid RecordLockId { get; set; }      
    }
}
