/*
 * Declares the user credential repository contract: a query root, a request-based user lookup and
 * a login lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IUserCredentialRepository : IUnitOfWorkRepository
    {
        IQueryable<IUserCredential> Find();
        QueryResult<IUserCredential> FindUser(FindUserCredentialRequest request);
        /// <summary>
        /// Returns a single IUserCredential for a LoginRequest rather than a QueryResult.
        /// </summary>
        IUserCredential GetLoginUser(LoginRequest request);
    }
}
