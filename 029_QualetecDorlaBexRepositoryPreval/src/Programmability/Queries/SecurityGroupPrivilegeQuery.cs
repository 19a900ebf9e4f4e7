/*
 * Returns all stored security group privileges as a queryable, adding no filter of its own; the
 * Query object given to the constructor goes straight to the base class.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class SecurityGroupPrivilegeQuery : QueryCommand<ISecurityGroupPrevilege>
    {
        public SecurityGroupPrivilegeQuery(Query query) : base(query)
        { }

        protected override IQueryable<ISecurityGroupPrevilege> Find()
        {
            return QualetecSystem.SecurityGroupPrevileges.AsQueryable();
        }
    }
}
