/*
 * Filters user credentials by the non-empty fields of a FindUserCredentialRequest, with each field
 * added as a chained Where so all must hold, then pages the result if asked. Execute binds the
 * system object first, because Find reads its UserCredentials.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class UserCredentialQuery : QueryCommand<IUserCredential>
    {
        private FindUserCredentialRequest request;

        public UserCredentialQuery(FindUserCredentialRequest request)
            : base(null)
        {
            this.request = request;
        }

        protected override IQueryable<IUserCredential> Find()
        {
            return QualetecSystem.UserCredentials.AsQueryable<IUserCredential>();
        }

        public override object Execute(object system)
        {
            QualetecSystem = system as DorlaBexSystem;

            var records = Find();

            var page = request.Paging;

            if (request.UserTypes != null && request.UserTypes.Any())
            {
                records = records.Where(q => request.UserTypes.Contains(q.UserTypeId));
            }

            if (request.UserId != Guid.Empty)
            {
                records = records.Where(q => q.Id == request.UserId);
            }

            if (request.LinkGuid != Guid.Empty)
            {
                records = records.Where(q => q.LinkGuid == request.LinkGuid);
            }

            // The user name match uses ==, which is an exact, case-sensitive string comparison.
            if (!String.IsNullOrWhiteSpace(request.UserName))
            {
                records = records.Where(q => q.UserName == request.UserName);
            }

            if (!request.IncludeInActiveUser)
            {
                records = records.Where(q => q.IsActive == true);
            }

            // Page?
            if (page != null)
            {
                // Paging comes after all filters, so Skip and Take count only matching users. No
                // count is taken, so TotalRows is left unset.
                records = records.Skip(page.Skip).Take(page.Take);
            }


            // Records is the unevaluated query, so the filtering runs only when the caller
            // enumerates it.
            return new QueryResult<IUserCredential>() { Records = records, };
        }
    }
}
