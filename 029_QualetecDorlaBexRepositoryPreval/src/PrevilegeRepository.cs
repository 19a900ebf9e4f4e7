/*
 * Stores privileges through the prevalence engine. Insert, update and delete map to the privilege
 * command classes. FindPrivilege turns a request into a dynamic Query and runs it through the
 * inherited locked ExecuteQuery over the system's Privileges collection.
 */
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class PrevilegeRepository: PrevalenceRepository<IPrivilege>, IPrevilegeRepository
    {
        public PrevilegeRepository(PrevalenceEngine context) : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(IPrivilege obj)
        {
            return new AddPrivilegeCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IPrivilege obj)
        {
            return new UpdatePrivilegeCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IPrivilege obj)
        {
            return new DeletePrivilegeCommand(obj);
        }

        public override IQueryable<IPrivilege> Find()
        {
            return this.QualetecContext.Privileges.AsQueryable();
        }

        public Domain.QueryResult<Model.IPrivilege> FindPrivilege(FindPrivilegeRequest request)
        {
            // Because a Query is passed, this call binds to the public dynamic-query overload, not
            // the QueryCommand one.
            return this.ExecuteQuery(this.BuildQuery(request));
        }

        Query BuildQuery(FindPrivilegeRequest request)
        {
            var query = new Query();
            // Only a positive PrivilegeId adds a criterion. A zero or negative id leaves the query
            // empty, so every privilege is returned.
            if (request.PrivilegeId > 0)
            {

                query.AddQuery(new TheCriteria<int>(Operator.Equal) { Field = "PrivilegeId", Value = request.PrivilegeId });

            }
            return query;
        }
    }
}
