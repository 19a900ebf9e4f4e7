/*
 * Stores and looks up the links between security groups and privileges kept in the prevalence
 * engine. Writes are wrapped in group privilege command objects. FindSecurityGroupPrivilege turns
 * a request into a dynamic criteria list and runs it through a SecurityGroupPrivilegeQuery.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence
{
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository.Contract;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;

    public class SecurityGroupPrevilegeRepository : PrevalenceRepository<ISecurityGroupPrevilege>, ISecurityGroupPrevilegeRepository
    {
        public SecurityGroupPrevilegeRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(ISecurityGroupPrevilege obj)
        {
            return new AddGroupPrivilegeCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ISecurityGroupPrevilege obj)
        {
            return new UpdateGroupPrivilegeCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(ISecurityGroupPrevilege obj)
        {
            return new DeleteGroupPrivilegeCommand(obj);
        }

        public override IQueryable<ISecurityGroupPrevilege> Find()
        {
            return QualetecContext.SecurityGroupPrevileges.AsQueryable();
        }

        public QueryResult<ISecurityGroupPrevilege> FindSecurityGroupPrivilege(FindSecurityGroupPrivilegeRequest request)
        {
            // The request is turned into criteria first, then handed to the query command that the
            // base repository executes.
            return this.ExecuteQuery(new SecurityGroupPrivilegeQuery(BuildQuery(request)));
        }

        private System.Linq.Dynamic.Query BuildQuery(FindSecurityGroupPrivilegeRequest request)
        {
            System.Linq.Dynamic.Query query = new System.Linq.Dynamic.Query();
            // An empty group id means no filter on group.
            if (request.SecurityGroupId != System.Guid.Empty)
            {
                query.AddQuery(new System.Linq.Dynamic.TheCriteria<System.Guid>(System.Linq.Dynamic.Operator.Equal) { Field = "SecurityGroupdId", Value = request.SecurityGroupId });
            }

            // A privilege id of zero or less is treated as not given.
            if (request.PrevilegeId > 0)
            {
                // Criteria are held as a flat sequence, so an AndAlso joiner goes between two
                // criteria only when one is already present. With both ids set, the list reads
                // group equals id, AndAlso, privilege equals id.
                if (query.Any())
                {
                    query.AddQuery(System.Linq.Dynamic.TheCriteria<string>.AndAlso());
                }

                query.AddQuery(new System.Linq.Dynamic.TheCriteria<int>(System.Linq.Dynamic.Operator.Equal) { Field = "PrevilegeId", Value = request.PrevilegeId });
            }

            return query;
        }
    }
}
