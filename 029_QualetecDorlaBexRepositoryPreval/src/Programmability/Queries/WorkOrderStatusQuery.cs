/*
 * Produces work-order status rows by left-joining work orders to customers and vehicles in the
 * in-memory system, keeping only status ids 1 and 2, optionally narrowed to requested work-order
 * ids, then paged. Execute must set QualetecSystem before calling Find, because Find reads it. The
 * total row count is taken before paging and stays zero when the request has no paging.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class WorkOrderStatusQuery : QueryCommand<WorkOrderStatus>
    {

        private FindWorkOrderStatusRequest request;

        public WorkOrderStatusQuery(FindWorkOrderStatusRequest request)
            : base(null)
        {
            this.request = request;
        }

        protected override IQueryable<WorkOrderStatus> Find()
        {
            // The into/DefaultIfEmpty pairs make these left joins, so a work order with no
            // matching customer or vehicle is still returned, with those fields null.
            var q = from wo in this.QualetecSystem.WorkOrders
                    join c in this.QualetecSystem.Customers on wo.CustomerId equals c.Id into cwo
                    from customer in cwo.DefaultIfEmpty()
                    join vwo in this.QualetecSystem.Vehicles on wo.VehicleId equals vwo.Id into vws
                    from VWO in vws.DefaultIfEmpty()
                    select new WorkOrderStatus
                    {
                        Id = wo.Id,
                        CustomerName = customer != null ? customer.CustomerName : null,
                        WorkOrderNumber = wo.WorkOrderNumber,
                        RegistrationNo = VWO != null ? VWO.RegistrationNo : null,
                        Picture = VWO != null ? VWO.Picture : null,
                        StatusId = wo.StatusId
                    };

            return q.AsQueryable();
            
        }

        public override object Execute(object system)
        {
            // The as-cast gives null when the argument is not a DorlaBexSystem.
            this.QualetecSystem = system as DorlaBexSystem;

            IQueryable<WorkOrderStatus> q = Find();
            Paging paging = request.Paging;
            int total = 0;

            q = q.Where(p => new int[] { 1,2 }.Contains(p.StatusId));


            // A null or empty id list applies no id filter, so every status 1 or 2 row is kept.
            if (request.WorkOrderIds != null && request.WorkOrderIds.Any())
                q = q.Where(p => request.WorkOrderIds.Contains(p.Id));

            if (paging != null)
            {
                // Counted after filtering but before Skip/Take: with 25 matches, Skip 10 and Take
                // 10 return rows 11 to 20 while TotalRows is 25.
                total = q.Count();
                q = q.Skip(paging.Skip).Take(paging.Take);
            }

            return new QueryResult<WorkOrderStatus>
            {
                Records = q.AsEnumerable(),
                TotalRows = total,
            };
        }

        /// <summary>
        /// Expresses the same filters as criteria objects: status in 1 or 2, plus the id list when
        /// non-empty, with paging copied from the request.
        /// </summary>
        private static Query BuildQuery(FindWorkOrderStatusRequest request)
        {
            Query query = new Query();
            query.Paging = request.Paging;
            
            var criterias = new List<Criteria>();
            criterias.Add(new TheCriteria<int[]>(Operator.In) { Field = "StatusId", Value = new int[] { 1, 2 } });


            if (request.WorkOrderIds != null && request.WorkOrderIds.Any())
                criterias.Add(new TheCriteria<Guid[]>(Operator.In) { Field = "Id", Value = request.WorkOrderIds });

            Helper.BuildCriterias(query, criterias);

            return query;
        }
    }
}
