/*
 * Declares the user security group repository contract, with two lookups driven by the same
 * FindUserRoleRequest.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IUserSecurityGroupRepository : IUnitOfWorkRepository
    {
        IQueryable<IUserSecurityGroup> Find();
        QueryResult<IUserSecurityGroup> FindUserSecurityGroup(FindUserRoleRequest request);
        /// <summary>
        /// Same request as FindUserSecurityGroup but yields the concrete domain UserRole type.
        /// </summary>
        QueryResult<Domain.DomainObjects.UserRole> FindUserRole(FindUserRoleRequest request);
    }
}
