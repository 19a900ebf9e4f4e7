/*
 * Converts UserRole domain objects to UserSecurityGroup DTOs in parallel via ConvertUserRole;
 * AsOrdered keeps source order, and evaluation waits until enumeration.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using UserRole = Qualetec.DorlaBex.Domain.DomainObjects.UserRole;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class UserRolesConverter : IConverter<IEnumerable<UserRole>, IEnumerable<UserSecurityGroup>>
    {
        public IEnumerable<UserSecurityGroup> Convert(IEnumerable<UserRole> source)
        {
            return source.AsParallel().AsOrdered().Select(ur => ur.ConvertUserRole());
        }
    }
}
