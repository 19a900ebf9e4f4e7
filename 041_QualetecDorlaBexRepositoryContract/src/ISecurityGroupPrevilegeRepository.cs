/*
 * Declares the security group privilege repository contract: an IQueryable over
 * ISecurityGroupPrevilege plus a request-driven lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    /// <summary>
    /// Type names spell Previlege while the lookup method and its request spell Privilege.
    /// </summary>
    public interface ISecurityGroupPrevilegeRepository : IUnitOfWorkRepository
    {
        IQueryable<ISecurityGroupPrevilege> Find();
        QueryResult<ISecurityGroupPrevilege> FindSecurityGroupPrivilege(FindSecurityGroupPrivilegeRequest request);
    }
}
