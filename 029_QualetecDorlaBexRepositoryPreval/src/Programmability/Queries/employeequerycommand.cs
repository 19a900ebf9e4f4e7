/*
 * Searches employees by active flag, id, code and name words, then optionally pages the result and
 * reports the count taken before paging. Execute must set the system object before calling Find,
 * which reads the employee collection from it. Each filter is added lazily with Where, so nothing
 * is evaluated until the count is taken or Records is enumerated.
 */
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class EmployeeQueryCommand : QueryCommand<IEmployee>
    {
        private FindEmployeeRequest request;
        public EmployeeQueryCommand(FindEmployeeRequest request)
            : base(null)
        {
            this.request = request;
        }
        protected override IQueryable<IEmployee> Find()
        {
            return QualetecSystem.Employees.AsQueryable();
        }

        public override object Execute(object system)
        {
            QualetecSystem = system as DorlaBexSystem;
            var q = Find();
            Paging paging = request.Paging;
            int totalRecords = 0;
            // A null flag keeps inactive employees, and so does true. Only an explicit false keeps
            // just the employees whose IsActive is true.
            if (request.IncludeInActive.HasValue)
            {
                if (request.IncludeInActive.Value == false)
                {
                    q = q.Where(q1 => q1.IsActive == true);
                }
            }
            if (request.EmployeeId != Guid.Empty)
            {
                q = q.Where(q1 => q1.Id == request.EmployeeId);
            }
            if (!string.IsNullOrWhiteSpace(request.EmployeeCode))
            {
                q= q.Where(q1 => Helper.Like(q1.EmployeeCode,request.EmployeeCode));
            }
            if (!string.IsNullOrWhiteSpace(request.EmployeeName))
            {
                // Each space-separated word adds its own Where, so every word must match either
                // the first or the last name. A two-word input needs both words to match, each in
                // either field.
                var employeeNames = request.EmployeeName.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < employeeNames.Length; i++)
                {
                    // The copy gives each lambda its own word. The queries run later, so capturing
                    // i would see its final value, Length, and index past the array.
                    var employeeName=employeeNames[i];
                    q = q.Where(q1 => Helper.Like(q1.FirstName, employeeName)
                        || Helper.Like(q1.LastName, employeeName)
                        );
                }
            }
            
            // The total is counted after all filters but before Skip/Take. For example, 45 matches
            // with Skip 20 and Take 10 give rows 21 to 30 and TotalRows 45. Without paging,
            // TotalRows stays 0.
            if (paging != null)
            {
                totalRecords = q.Count();
                q = q.Skip(paging.Skip).Take(paging.Take);
            }
            return new QueryResult<IEmployee>
            {
                Records = q,
                TotalRows=totalRecords
            };
        }
    }
}
