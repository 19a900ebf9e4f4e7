/*
 * Supplies the system's security groups as the queryable source of a QueryCommand and passes the
 * dynamic Query it is given to the base constructor; Find needs QualetecSystem to be set first.
 */
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class SecurityGroupQuery : QueryCommand<ISecurityGroup>
    {
        public SecurityGroupQuery(System.Linq.Dynamic.Query query)
            : base(query)
        {
        }

        #region QueryCommand<ISecurityGroup> Members

        protected override IQueryable<ISecurityGroup> Find()
        {
            return QualetecSystem.SecurityGroups.AsQueryable();
        }

        #endregion
    }
}
