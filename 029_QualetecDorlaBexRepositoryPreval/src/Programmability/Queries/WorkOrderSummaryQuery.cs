/*
 * Builds work order summaries from the in-memory collections on the system object passed to
 * Execute, then narrows, counts, sorts and pages them according to a FindWorkOrderSummaryRequest.
 * Execute stores that system first, and only then calls Find, because both Find and the mechanic
 * lookup read from it. Each filter is applied only when its request field is set, and every filter
 * narrows the previous result. The result is a QueryResult holding the records and, only when
 * paging is requested, the total count before paging.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Reflection;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{

    public class WorkOrderSummaryQuery : QueryCommand<WorkOrderSummary>
    {
        FindWorkOrderSummaryRequest request;
        public WorkOrderSummaryQuery(FindWorkOrderSummaryRequest request) : base(null)
        {
            this.request = request;
        }

        protected override IQueryable<WorkOrderSummary> Find()
        {
            // Customer and vehicle are left joins, so a missing one yields an empty name, plate or
            // Guid.Empty. The invoice-to join is an inner join, so an order whose InvoiceTo
            // matches no customer is left out. TotalDue is computed here as Subtotal plus
            // TaxTotal, for example 100 + 15 = 115.
            return
                 (from wo in QualetecSystem.WorkOrders
                 join cwo in QualetecSystem.Customers on wo.CustomerId equals cwo.Id into CWO
                 from cwo in CWO.DefaultIfEmpty()

                 join it in QualetecSystem.Customers on wo.InvoiceTo equals it.Id

                 join vwo in QualetecSystem.Vehicles on wo.VehicleId equals vwo.Id into VWO
                 from vwo in VWO.DefaultIfEmpty()
                 select new WorkOrderSummary
                 {
                     Id = wo.Id,
                     CustomerName = cwo == null ? "" : cwo.CustomerName,
                     CustomerId = cwo == null ? Guid.Empty : cwo.Id,
                     WorkOrderDate = wo.WorkOrderDate,
                     WorkOrderNumber = wo.WorkOrderNumber,
                     InvoiceTo = wo.InvoiceTo,
                     InvoiceToName = it.CustomerName,
                     Subtotal = wo.Subtotal,
                     TaxTotal = wo.TaxTotal,
                     TotalDue = wo.Subtotal + wo.TaxTotal,
                     PlateNumber = vwo == null ? "" : vwo.RegistrationNo,
                     DueDate = wo.DueDate,
                     StatusId = wo.StatusId,
                     JobType = wo.JobType,
                     CreatedBy = wo.CreatedBy,
                     CreatedDate = wo.CreatedDate,
                     UpdatedBy = wo.UpdatedBy,
                     UpdatedDate = wo.UpdatedDate,
                     Mechanics= GetMechanis(wo.Id)
                 }).AsQueryable();
        }

        public override object Execute(object system)
        {
            // Set before Find, since the query and GetMechanis both read the system's collections.
            QualetecSystem = system as DorlaBexSystem;
            var records = Find();
            var paging = request.Paging;
            int totalRowCount = 0;

            // A null or empty id list means no filtering by id.
            if (request.WorkOrderIds != null && request.WorkOrderIds.Any())
            {
                records = records.Where(x => request.WorkOrderIds.Contains(x.Id));
            }
            // Guid.Empty means the filter is off. Orders with no matching customer get CustomerId
            // Guid.Empty in Find, so no customer filter can select them.
            if (request.CustomerId != Guid.Empty)
            {
                records = records.Where(x => x.CustomerId == request.CustomerId);
            }

            if (request.InvoiceTo != Guid.Empty)
            {
                records = records.Where(x => x.InvoiceTo == request.InvoiceTo);
            }


            if (!string.IsNullOrWhiteSpace(request.WorkOrderNumber))
            {
                records = records.Where(x => x.WorkOrderNumber.Like(request.WorkOrderNumber));
            }
            if (!string.IsNullOrWhiteSpace(request.PlateNumber))
            {
                records = records.Where(x => x.PlateNumber.Like(request.PlateNumber));
            }

            if (request.StatusId.HasValue)
            {
                records = records.Where(x => x.StatusId == request.StatusId.Value);
            }
            if (request.JobType.HasValue)
            {
                records = records.Where(x => x.JobType == request.JobType.Value);
            }

            IEnumerable<WorkOrderSummary> result;

            //Date Filters

            var query = GetDateQuery(typeof(TordeMex.WorkOrderFilterDate), request);
            // Date conditions come back as a dynamic LINQ predicate string plus its parameter
            // values.
            if (query.Any())
            {
                records = records.Where(query.Translate(), query.Values());
            }

            if (paging != null)
            {
                // The count is taken after all filters but before Skip and Take, so TotalRows
                // reports every match and not just one page.
                totalRowCount = records.Count();
                // Sorting is skipped unless every comma-separated name is a WorkOrderSummary
                // property. For example, "WorkOrderDate, TotalDue" passes, but "WorkOrderDate
                // desc" fails because the direction comes only from Descending.
                if (!string.IsNullOrWhiteSpace(paging.OrderBy) && IsSortableMember(paging.OrderBy))
                {
                    records = records.OrderBy(string.Format("{0} {1}",
                    paging.OrderBy, paging.Descending ? "desc" : "asc"));
                }
                result = records.Skip(paging.Skip).Take(paging.Take).AsEnumerable();
            }
            else
            {
                // Without paging, TotalRows stays 0 and all filtered records are returned
                // unsorted.
                result = records.AsEnumerable();
            }
            return new QueryResult<WorkOrderSummary> { Records = result, TotalRows = totalRowCount };
          
        }

        private static bool IsSortableMember(string orderBy)
        {
            // The match ignores case and accepts only public instance properties.
            return orderBy.Split(',').All(p => typeof(WorkOrderSummary).GetProperty(p.Trim(),
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null);
        }

        /// <summary>
        /// Joins every employee job to its employee and work order, keeps the rows for this work
        /// order, and joins the names with ", ", giving for example "First Last, First Last". A job
        /// with no matching employee adds an empty name.
        /// </summary>
        string GetMechanis(Guid workOrderId)
        {
            var result = from ej in QualetecSystem.EmployeeJobs
                         join e in QualetecSystem.Employees
                         on ej.EmployeeId equals e.Id
                         into EW
                         from e in EW.DefaultIfEmpty()
                         join w in QualetecSystem.WorkOrders on
                         ej.JobId equals w.Id into WW
                         from w in WW.DefaultIfEmpty()

                         select new { WorkOrderId = w == null ? Guid.Empty : w.Id, EmployeeName = e == null ? "" : e.FirstName + " " + e.LastName };

            return string.Join(", ", result.Where(q => q.WorkOrderId == workOrderId).Select(a => a.EmployeeName));
        }
    }
}
