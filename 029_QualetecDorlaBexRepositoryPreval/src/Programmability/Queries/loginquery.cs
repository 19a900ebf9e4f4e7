/*
 * Builds the login lookup as a criteria object: a credential matches only when its UserName equals
 * the request's UserName and its Password equals the request's Password, joined by AndAlso.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class LoginQuery : QueryCommand<IUserCredential>
    {
        public LoginQuery(LoginRequest request) : base(BuildQuery(request))
        {
        }
        protected override IQueryable<IUserCredential> Find()
        {
            return QualetecSystem.UserCredentials.AsQueryable();
        }

        /// <summary>
        /// This is static because it runs inside the base constructor call, before the instance
        /// exists. The three entries are added in field, AndAlso, field order.
        /// </summary>
        private static Query BuildQuery(LoginRequest request)
        {
            var criteria = new Query();

            criteria.AddQuery(new TheCriteria<string>(Operator.Equal) { Field = "UserName", Value = request.UserName });
            criteria.AddQuery(TheCriteria<string>.AndAlso());
            criteria.AddQuery(new TheCriteria<string>(Operator.Equal) { Field = "Password", Value = request.Password });
            return criteria;
        }
    }
}
