/*
 * Stores user credentials through the prevalence engine. Create, update and delete are given to
 * the base repository as command objects, and Find exposes the context's UserCredentials
 * collection. Lookups wrap the request in a query object and run it through the base ExecuteQuery.
 */
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class UserCredentialRepository : PrevalenceRepository<IUserCredential>, IUserCredentialRepository
    {
        public UserCredentialRepository(PrevalenceEngine context) : base(context) { }

        public QueryResult<IUserCredential> FindUser(FindUserCredentialRequest request)
        {
            return ExecuteQuery(new UserCredentialQuery(request));
        }

        /// <summary>
        /// Returns the first record of the LoginQuery result, or null when it has none; the
        /// matching rules are in LoginQuery.
        /// </summary>
        public IUserCredential GetLoginUser(LoginRequest request)
        {
            return ExecuteQuery(new LoginQuery(request)).Records.FirstOrDefault();
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IUserCredential obj)
        {
            return new AddUserCredentialCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IUserCredential obj)
        {
            return new UpdateUserCredentialCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IUserCredential obj)
        {
            return new DeleteUserCredentialCommand(obj);
        }

        public override System.Linq.IQueryable<IUserCredential> Find()
        {
            return QualetecContext.UserCredentials.AsQueryable<IUserCredential>();
        }
    }
}
