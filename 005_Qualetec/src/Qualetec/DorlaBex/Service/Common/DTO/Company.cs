/*
 * Carries a company's details, with address and phone values from the ComplextType namespace and
 * the logo as bytes. TaxRate is a decimal and TaxType a free string, and nothing here checks or
 * limits either of them.
 */
using Qualetec.ComplextType;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Company : DataTransferObject, ICompany
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public Address Address { get; set; }
        [DataMember]
        public Phone PhoneNumber { get; set; }
        [DataMember]
        public Phone Fax { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string GstRegNumber { get; set; }
        [DataMember]
        public string CompanyRegNumber { get; set; }
        /// <summary>
        /// This is a bare decimal, so whether it holds a fraction or a percentage depends on its
        /// callers.
        /// </summary>
        [DataMember]
        public decimal TaxRate { get; set; }
        [DataMember]
        public string TaxType { get; set; }
        [DataMember]
        public byte[] Logo { get; set; }
    }
}
