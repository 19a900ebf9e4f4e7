/*
 * Flat record for importing one customer. Every value is a plain string, phone numbers included,
 * and each address is split into four separate lines. Unlike the other DTOs here it has no base
 * class, so it carries no Id; CustomerCode is its only code-like field.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class CustomerImportRecord
    {
        [DataMember]
        public string CustomerCode { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public bool IsCompany { get; set; }
        [DataMember]
        public string ContactPersonName { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string PhoneNumber { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string FaxNumber { get; set; }
        [DataMember]
        public string Website { get; set; }
        /// <summary>
        /// There is no Address value here, so any conversion to or from Address must join or split
        /// these four lines and the four postal lines below.
        /// </summary>
        [DataMember]
        public string PhysicalAddressLine1 { get; set; }
        [DataMember]
        public string PhysicalAddressLine2 { get; set; }
        [DataMember]
        public string PhysicalAddressLine3 { get; set; }
        [DataMember]
        public string PhysicalAddressLine4 { get; set; }
        [DataMember]
        public string PostalAddressLine1 { get; set; }
        [DataMember]
        public string PostalAddressLine2 { get; set; }
        [DataMember]
        public string PostalAddressLine3 { get; set; }
        [DataMember]
        public string PostalAddressLine4 { get; set; }
        [DataMember]
        public string Notes { get; set; }
    }
}
