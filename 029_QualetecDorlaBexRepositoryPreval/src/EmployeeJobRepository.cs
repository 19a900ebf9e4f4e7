/*
 * Stores employee-job links in the prevalence system and searches them. Inserts, updates and
 * deletes are wrapped in the matching employee-job commands for the base repository.
 * FindEmployeeJob runs a private query whose Execute narrows the system's employee jobs by a set
 * of employee ids and by job id, and returns them unpaged. FindEmployeeJobSummary hands the same
 * request type to EmployeeJobQueryCommand instead.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class EmployeeJobRepository : PrevalenceRepository<IEmployeeJob>, IEmployeeJobRepository
    {
        public EmployeeJobRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        {
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IEmployeeJob obj)
        {
            return new AddEmployeeJobCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IEmployeeJob obj)
        {
            return new UpdateEmployeeJobCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IEmployeeJob obj)
        {
            return new DeleteEmployeeJobCommand(obj);
        }
        public override IQueryable<IEmployeeJob> Find()
        {
            return QualetecContext.EmployeeJobs.AsQueryable();
        }

        public QueryResult<IEmployeeJob> FindEmployeeJob(FindEmployeeJobRequest request)
        {
            return ExecuteQuery(new FindEmployeeJobQuery(request));
        }

        public QueryResult<EmployeeJob> FindEmployeeJobSummary(FindEmployeeJobRequest request)
        {
            return ExecuteQuery(new EmployeeJobQueryCommand(request));
        }

        /// <summary>
        /// Filters in its own Execute, so the base class is given a null Query.
        /// </summary>
        private class FindEmployeeJobQuery : QueryCommand<IEmployeeJob>
        { 
             private FindEmployeeJobRequest request;

             public FindEmployeeJobQuery(FindEmployeeJobRequest request)
                : base(null)
            {
                this.request = request; 
            }
             public override object Execute(object system)
             {
                 QualetecSystem = system as DorlaBexSystem;
                 var list = Find();

                 // A null or empty EmployeeIds applies no employee filter. Otherwise a link is
                 // kept when its EmployeeId appears in the list, so ids A and B keep the links of
                 // either employee.
                 if (request.EmployeeIds != null && request.EmployeeIds.Any())
                 {
                     list = list.Where(q => request.EmployeeIds.Contains(q.EmployeeId));
                 }


                 // Guid.Empty means any job.
                 if (request.JobId != Guid.Empty)
                 {
                     list = list.Where(q => q.JobId == request.JobId);
                 }

                 // No paging is applied and TotalRows is not set, so every matching link is
                 // returned in Records.
                 var result = new QueryResult<IEmployeeJob>()
                 {
                     Records = list
                 };

                 return result;
             }

             protected override IQueryable<IEmployeeJob> Find()
             {
                 return QualetecSystem.EmployeeJobs.AsQueryable();
             }   
        }

    }
}
