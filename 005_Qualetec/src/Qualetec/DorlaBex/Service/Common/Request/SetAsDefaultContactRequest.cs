/*
 * Gives an owner id and an optional contact id; ContactId is nullable, so it may be left null.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class SetAsDefaultContactRequest : RequestBase
    {
        [DataMember]
        public Guid OwnerId { get; set; }
        [DataMember] 
        public Guid? ContactId { get; set; }
    }
}
