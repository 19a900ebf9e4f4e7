/*
 * Contact person with name, title, phone, mobile, email, and separate physical and postal
 * addresses built from the shared Address and Phone types.
 */
using Qualetec.ComplextType;

namespace Qualetec.DorlaBex.Model
{
    public interface IContact : IDomainObject
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        string Title { get; set; }
        Phone Phone { get; set; }
        Phone Mobile { get; set; }
        string Email { get; set; }
        Address PhysicalAddress { get; set; }
        Address PostalAddress { get; set; }
    }
}
