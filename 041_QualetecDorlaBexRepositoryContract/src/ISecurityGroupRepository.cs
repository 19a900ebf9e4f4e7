/*
 * Declares the security group repository contract: an IQueryable over ISecurityGroup plus a
 * FindSecurityGroupRequest lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ISecurityGroupRepository : IUnitOfWorkRepository
    {
        IQueryable<ISecurityGroup> Find();
        QueryResult<ISecurityGroup> FindSecurityGroup(FindSecurityGroupRequest request);
    }
}
