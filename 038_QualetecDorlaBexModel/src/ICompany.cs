/*
 * Company details: name, address, phone and fax, email, GST and company registration numbers, tax
 * rate and type, and a logo as raw bytes.
 */
using Qualetec.ComplextType;

namespace Qualetec.DorlaBex.Model
{
    public interface ICompany : IDomainObject
    {
        string CompanyName { get; set; }
        Address Address { get; set; }
        Phone PhoneNumber { get; set; }
        Phone Fax { get; set; }
        string EmailAddress { get; set; }
        string GstRegNumber { get; set; }
        string CompanyRegNumber { get; set; }
        decimal TaxRate { get; set; }
        string TaxType { get; set; }
        byte[] Logo { get; set; }
    }
}
