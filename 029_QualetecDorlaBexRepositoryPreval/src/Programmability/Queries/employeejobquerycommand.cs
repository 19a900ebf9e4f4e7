/*
 * Builds the list of employee-job assignments, gives each one its employee's display name, and
 * narrows the list by the employee ids and job id in the request. Execute stores the system object
 * first and only then calls Find, because Find reads the employee-job and employee collections
 * from that stored object. All filters are added lazily and run only when Records is enumerated.
 */
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Linq;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class EmployeeJobQueryCommand : QueryCommand<EmployeeJob>
    {
        private FindEmployeeJobRequest request;
        public EmployeeJobQueryCommand(FindEmployeeJobRequest request) : base(null)
            {
                this.request = request;
            }

        /// <summary>
        /// Left join: an assignment whose EmployeeId matches no employee still yields a row with
        /// ejl null, and an id that matches two employees yields two rows.
        /// </summary>
        protected override IQueryable<EmployeeJob> Find()
        {
            var q = from ej in QualetecSystem.EmployeeJobs
                    join e in QualetecSystem.Employees
                    on ej.EmployeeId equals e.Id into EJ
                    from ejl in EJ.DefaultIfEmpty()
                    select new EmployeeJob
                            {
                                Id = ej.Id,
                                EmployeeId = ej.EmployeeId,
                                JobId = ej.JobId,
                                EmployeeName = (ejl == null ? "" : ejl.FirstName) + " " + (ejl == null ? "" : ejl.LastName)
                            };
            return q.AsQueryable();
        }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;
                var q = Find();
                // A null or empty id list and an empty JobId each mean no filter. When both
                // filters are set, a row must pass both.
                if (request.EmployeeIds != null && request.EmployeeIds.Any())
                {
                    q = q.Where(q1 => request.EmployeeIds.Contains(q1.EmployeeId));
                }
                if (request.JobId != Guid.Empty)
                {
                    q = q.Where(q1 => q1.JobId == request.JobId);
                }

                return new QueryResult<EmployeeJob>
                {
                    Records = q
                };
            }

    }
}
