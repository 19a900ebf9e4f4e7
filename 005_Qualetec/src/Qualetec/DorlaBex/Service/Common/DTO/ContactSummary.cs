/*
 * Flattened contact row for lists. It has a single ContactName, an active flag and a ContactType
 * string in place of the full Contact's separate names and addresses.
 */
using Qualetec.ComplextType;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class ContactSummary : DataTransferObject
    {
        [DataMember]
        public string ContactName { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public Phone Mobile { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ContactType { get; set; }
    }
}
