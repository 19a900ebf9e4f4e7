/*
 * Stores employees in the prevalence system and offers name-summary lookups. Inserts, updates and
 * deletes are wrapped in Add, Edit and Delete employee commands for the base repository.
 * FindEmployee passes its request to EmployeeQueryCommand. FindEmployeeNameSummary runs a private
 * query that projects every employee into an EntitySummaryName and leaves applying the Query built
 * from the request to the base query command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class EmployeeRepository : PrevalenceRepository<IEmployee>, IEmployeeRepository
    {
        public EmployeeRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        { }    

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IEmployee obj)
        {
            return new AddEmployeeCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IEmployee obj)
        {
            return new EditEmployeeCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IEmployee obj)
        {
            return new DeleteEmployeeCommand(obj);
        }

        public override IQueryable<IEmployee> Find()
        {
            return QualetecContext.Employees.AsQueryable();
        }

        protected override string GetKey()
        {
            return "Employee";
        }

        public QueryResult<IEmployee> FindEmployee(FindEmployeeRequest request)
        {
            return ExecuteQuery(new EmployeeQueryCommand(request));
        }

        public QueryResult<EntitySummaryName> FindEmployeeNameSummary(FindEntitySummaryNameRequest request)
        {
            return ExecuteQuery(new EmployeeNameSummaryQuery(request));
        }

        /// <summary>
        /// Unlike the queries that filter in Execute, this one builds a Query in its constructor
        /// and leaves execution to the base QueryCommand.
        /// </summary>
        private class EmployeeNameSummaryQuery : QueryCommand<EntitySummaryName>
        {
            public EmployeeNameSummaryQuery(FindEntitySummaryNameRequest request)
                : base(BuildQuery(request))
            {
            }

            /// <summary>
            /// Only the request's paging is copied. The criteria list handed to
            /// Helper.BuildCriterias is empty, so no field filters are added.
            /// </summary>
            private static Query BuildQuery(FindEntitySummaryNameRequest request)
            {
                var query = new Query();
                var queryCollection = new List<Criteria>();
                query.Paging = request.Paging;
                Helper.BuildCriterias(query, queryCollection);
                return query;
            }

            protected override IQueryable<EntitySummaryName> Find()
            {
                // A statement lambda cannot become an expression tree, so this Select runs as LINQ
                // to Objects over the employees; AsQueryable only wraps the projected sequence.
                return QualetecSystem.Employees.Select(e =>
                {
                    var result = new EntitySummaryName();
                    result.Id = e.Id;
                    // string.Join treats a null name as empty, so first name A with no last name
                    // gives "A " and both names set give "A B".
                    result.Description = string.Join(" ", new[] { e.FirstName, e.LastName });
                    result.Email = e.Email;
                    // A missing mobile leaves Phone null rather than an empty string.
                    result.Phone = e.Mobile != null ? e.Mobile.ToString() : null;
                    return result;
                }).AsQueryable();
            }
        }


    }
}
