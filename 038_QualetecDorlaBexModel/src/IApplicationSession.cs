/*
 * Session record: user, location, type code, a long start value and the user's full name.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IApplicationSession : IDomainObject
    {
        Guid UserId { get; set; }
        string SessionLocation { get; set; }
        int SessionType { get; set; }
        long StartSession { get; set; }
        string UserFullName { get; set; }
    }
}
