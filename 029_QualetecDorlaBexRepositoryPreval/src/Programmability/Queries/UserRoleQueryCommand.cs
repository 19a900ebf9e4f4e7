/*
 * Produces one UserRole row for each pairing of a user with a security group they belong to. It
 * joins credentials to the user-group links, then joins those links to the groups. The constructor
 * builds a dynamic Query from the request's user and role ids and passes it to the base.
 */
using System;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class UserRoleQueryCommand : QueryCommand<UserRole>
    {
        public UserRoleQueryCommand(FindUserRoleRequest request)
            : base(BuildQuery(request))
        {
        }

        protected override IQueryable<UserRole> Find()
        {
            // The group join followed by from over its results keeps only users that have links,
            // so a user in no group yields no rows.
            var retval = from uc in QualetecSystem.UserCredentials
                         join ugs in QualetecSystem.UserSecurityGroups on uc.Id equals ugs.UserId into userGroupId
                         from ugi in userGroupId
                         join sg in QualetecSystem.SecurityGroups on ugi.SecurityGroupId equals sg.Id
                         select new UserRole
                         {
                             UserId = uc.Id,
                             SecurityGroupId = ugi.SecurityGroupId,
                             Name = sg.Name,
                             Description = sg.Description
                         };

            return retval.AsQueryable<UserRole>();
        }

        /// <summary>
        /// This is static because it runs inside the base constructor call, where instance members
        /// can't be used.
        /// </summary>
        private static Query BuildQuery(FindUserRoleRequest request)
        {
            var query = new Query();


            if (request.UserId != Guid.Empty)
            {
                query.AddQuery(new TheCriteria<Guid>(Operator.Equal) { Field = "UserId", Value = request.UserId });
            }

            if (request.RoleId != Guid.Empty)
            {
                // An AndAlso joins the two criteria only when a user criterion comes before it;
                // with both ids empty, the Query stays empty.
                if (query.Any())
                {
                    query.AddQuery(TheCriteria<string>.AndAlso());
                }
                query.AddQuery(new TheCriteria<Guid>(Operator.Equal) { Field = "SecurityGroupId", Value = request.RoleId });
            }

            return query;
        }
    }
}
