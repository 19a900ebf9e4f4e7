/*
 * Declares an insurance company: code, name, three Phone values, email, website, an Address and a
 * Discontinued flag, with Phone and Address taken from the ComplextType namespace.
 */
using Qualetec.ComplextType;

namespace Qualetec.DorlaBex.Model
{
    public interface IInsuranceCompany : IDomainObject
    {
        string CompanyCode { get; set; }
        string CompanyName { get; set; }
        Phone PhoneWork { get; set; }
        Phone Mobile { get; set; }
        Phone Fax { get; set; }
        string Email { get; set; }
        string Website { get; set; }
        Address Address { get; set; }
        bool Discontinued { get; set; }
    }
}
