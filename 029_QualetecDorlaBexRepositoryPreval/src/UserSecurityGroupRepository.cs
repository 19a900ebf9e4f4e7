/*
 * Links users to security groups through the prevalence engine. Writes become command objects for
 * the base repository, and Find reads the UserSecurityGroups collection. Both lookups take a
 * FindUserRoleRequest. The group lookup first turns the request into a criteria Query for
 * UserSecurityGroupQueryCommand. The role lookup hands the request itself to UserRoleQueryCommand.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class UserSecurityGroupRepository : PrevalenceRepository<IUserSecurityGroup>, IUserSecurityGroupRepository
    {
        public UserSecurityGroupRepository(PrevalenceEngine context) : base(context) { }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IUserSecurityGroup obj)
        {
            return new AddUserSecurityGroupCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IUserSecurityGroup obj)
        {
            return new UpdateUserSecurityGroupCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IUserSecurityGroup obj)
        {
            return new DeleteUserSecurityGroupCommand(obj);
        }

        public override IQueryable<IUserSecurityGroup> Find()
        {
            return QualetecContext.UserSecurityGroups.AsQueryable();
        }

        public QueryResult<IUserSecurityGroup> FindUserSecurityGroup(FindUserRoleRequest request)
        {
            return ExecuteQuery(new UserSecurityGroupQueryCommand(BuildQuery(request)));
        }

        public QueryResult<UserRole> FindUserRole(FindUserRoleRequest request)
        {
            return ExecuteQuery(new UserRoleQueryCommand(request));
        }

        /// <summary>
        /// Adds a criterion only for ids that are not Guid.Empty; with both empty, the Query has no
        /// criteria.
        /// </summary>
        private Query BuildQuery(FindUserRoleRequest request)
        {
            Query q = new Query();

            if (request.UserId != Guid.Empty)
                q.AddQuery(new TheCriteria<Guid>() { Field = "UserId", Value = request.UserId });

            if (request.RoleId != Guid.Empty)
            {
                // The AndAlso joiner goes in only when a criterion already exists, so a
                // RoleId-only request has no leading operator. With both ids set, the sequence is
                // UserId, AndAlso, SecurityGroupId.
                if (q.Any()) q.AddQuery(TheCriteria<String>.AndAlso());
                // RoleId from the request is matched against the SecurityGroupId field.
                q.AddQuery(new TheCriteria<Guid>() { Field = "SecurityGroupId", Value = request.RoleId });
            }

            return q;
        }   
    }
}
