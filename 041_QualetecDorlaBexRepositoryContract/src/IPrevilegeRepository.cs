/*
 * Declares the privilege repository contract: an IQueryable over IPrivilege plus a
 * FindPrivilegeRequest lookup returning a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPrevilegeRepository : IUnitOfWorkRepository
    {
        IQueryable<IPrivilege> Find();
        QueryResult<IPrivilege> FindPrivilege(FindPrivilegeRequest request);
    }
}
