/*
 * Declares an employee record: a code and names, optional dates, an int gender, an email, an
 * active flag, and Address and Phone values from the ComplextType namespace.
 */
using System;
using Qualetec.ComplextType;

namespace Qualetec.DorlaBex.Model
{
    public interface IEmployee : IDomainObject
    {
        string EmployeeCode { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        /// <summary>
        /// DateHired, BirthDate and LastReviewDate are nullable, so each of them can be left unset.
        /// </summary>
        DateTime? DateHired { get; set; }
        DateTime? BirthDate { get; set; }
        DateTime? LastReviewDate { get; set; }
        int Gender { get; set; }
        Address PhysicalAddress { get; set; }
        string Email { get; set; }
        bool IsActive { get; set; }
        Phone PhoneHome { get; set; }
        Phone Mobile { get; set; }
    }
}
