/*
 * Supplies the system's user-to-security-group links as the queryable source of a QueryCommand and
 * passes its dynamic Query to the base; with no access modifier, the class is internal.
 */
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    class UserSecurityGroupQueryCommand : QueryCommand<IUserSecurityGroup>
    {
        public UserSecurityGroupQueryCommand(Query query)
            : base(query)
        {
        }

        protected override IQueryable<IUserSecurityGroup> Find()
        {
            return QualetecSystem.UserSecurityGroups.AsQueryable();
        }
    }
}
