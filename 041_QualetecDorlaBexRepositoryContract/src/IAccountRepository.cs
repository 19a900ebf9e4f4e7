/*
 * Repository contract for accounts: Find returns an IQueryable that callers can extend with LINQ,
 * and FindAccount answers a FindAccountRequest with a QueryResult.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IAccountRepository : IUnitOfWorkRepository
    {
        IQueryable<IAccount> Find();
        QueryResult<IAccount> FindAccount(FindAccountRequest request);
    }
}
