/*
 * Stores security groups in the prevalence engine and finds them by id. Each write becomes its own
 * security group command object. FindSecurityGroup builds a dynamic query from the request and
 * runs it as a SecurityGroupQuery.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence
{
    using System;
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository.Contract;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;

    public class SecurityGroupRepository : PrevalenceRepository<ISecurityGroup>, ISecurityGroupRepository
    {
        public SecurityGroupRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(ISecurityGroup obj)
        {
            return new AddSecurityGroup(obj);
        }

        protected override ICommand CreateUpdateCommand(ISecurityGroup obj)
        {
            return new UpdateSecurityGroup(obj);
        }

        protected override ICommand CreateDeleteCommand(ISecurityGroup obj)
        {
            return new DeleteSecurityGroup(obj);
        }

        public override IQueryable<ISecurityGroup> Find()
        {
            // Returns every stored group with no filter applied.
            return QualetecContext.SecurityGroups.AsQueryable();
        }

        public QueryResult<ISecurityGroup> FindSecurityGroup(FindSecurityGroupRequest request)
        {
            // The request's id becomes at most one criterion before the query command is executed.
            return ExecuteQuery(new SecurityGroupQuery(BuildQuery(request)));
        }

        private System.Linq.Dynamic.Query BuildQuery(FindSecurityGroupRequest request)
        {
            System.Linq.Dynamic.Query query = new System.Linq.Dynamic.Query();
            // With an empty id no criterion is added, so the query stays unfiltered; any other id
            // yields a single Id-equals-id test.
            if (request.SecurityGroupId != Guid.Empty)
            {
                query.AddQuery(new System.Linq.Dynamic.TheCriteria<Guid>(System.Linq.Dynamic.Operator.Equal) { Field = "Id", Value = request.SecurityGroupId});
            }

            return query;
        }
    }
}
