/*
 * Serves account records from a prevalence engine: inserts, updates and deletes map to the
 * matching account commands, and FindAccount runs a nested query command against the prevalent
 * system. That command filters the system's Accounts by id, number and name, each only when its
 * request field is set, and returns the matches with their count.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class AccountRepository : PrevalenceRepository<IAccount>, IAccountRepository
    {
        public AccountRepository(PrevalenceEngine context) : base(context) { }

        protected override ICommand CreateInsertCommand(IAccount obj)
        {
            return new AddAccountCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IAccount obj)
        {
            return new UpdateAccountCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IAccount obj)
        {
            return new DeleteAccountCommand(obj);
        }

        public override IQueryable<IAccount> Find()
        {
            return QualetecContext.Accounts.AsQueryable();
        }

        #region IAccountRepository Members

        /// <summary>
        /// Finds the account.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public QueryResult<IAccount> FindAccount(FindAccountRequest request)
        {
            return ExecuteQuery(new CustomerQueryCommand(request));
        }

        #endregion

        #region [ Query Commands ]
        private class CustomerQueryCommand : QueryCommand<IAccount>
        {
            private FindAccountRequest request;

            /// <summary>
            /// Execute is overridden and builds its own filters, so no Query goes to the base; a
            /// null request is rejected here so Execute can read it without checks.
            /// </summary>
            public CustomerQueryCommand(FindAccountRequest request)
                : base(null)
            {
                if (request == null) { throw new ArgumentNullException("request"); }

                this.request = request;
            }

            public override object Execute(object system)
            {
                // A system that is not a DorlaBexSystem leaves QualetecSystem null, and Find then
                // throws a NullReferenceException.
                QualetecSystem = system as DorlaBexSystem;
                var accounts = Find();

                // Each Where narrows the previous result, so the filters that are set combine with
                // AND; Guid.Empty and null or whitespace strings skip their field. An id plus
                // number "A1" returns that id's account only if its number matches "A1" via Like.
                if (request.AccountId != Guid.Empty)
                {
                    accounts = accounts.Where(q => q.Id.Equals(request.AccountId));
                }
                if (!string.IsNullOrWhiteSpace(request.AccountNumber))
                {
                    accounts = accounts.Where(q => q.AccountNumber.Like(request.AccountNumber));
                }
                if (!string.IsNullOrWhiteSpace(request.AccountName))
                {
                    accounts = accounts.Where(q => q.AccountName.Like(request.AccountName));
                }


                // TotalRows counts all filtered accounts with no paging, while Records stays a
                // deferred query that is evaluated when enumerated.
                return new QueryResult<IAccount>()
                {
                    Records = accounts,
                    TotalRows = accounts.Count()
                };
            }

            protected override IQueryable<IAccount> Find()
            {
                return QualetecSystem.Accounts.AsQueryable();
            }
        }
        #endregion
    }
}
