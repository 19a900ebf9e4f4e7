/*
 * Declares a user login: first and last name, user name, a password string, an active flag, an int
 * user type and an optional LinkGuid.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IUserCredential : IDomainObject
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        bool IsActive { get; set; }
        int UserTypeId { get; set; }
        Guid? LinkGuid { get; set; }
    }
}
