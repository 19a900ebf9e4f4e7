/*
 * Names the contact to delete by its id together with the id of its owner.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteContactRequest : RequestBase
    {

        [DataMember]
        public Guid ContactId { get; set; }

        [DataMember]
        public Guid OwnerId { get; set; }
    }
}
