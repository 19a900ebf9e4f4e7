/*
 * Carries one Contact with an integer owner type and owner id that identify what the contact
 * belongs to.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateContactRequest : RequestBase
    {
        [DataMember]
        public int OwnerType { get; set; }
        [DataMember]
        public Guid OwnerId { get; set; }
        [DataMember]
        public Contact Contact { get; set; }
    }
}
