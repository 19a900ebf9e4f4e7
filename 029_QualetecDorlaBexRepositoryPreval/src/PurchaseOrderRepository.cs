/*
 * Stores purchase orders through a prevalence engine, returning add, update and delete command
 * objects to the base repository and reading through two nested query commands. The summary query
 * left-joins orders to suppliers, then applies optional id, order number, supplier, work order,
 * status and date filters, hides voided orders unless the Voided status is asked for, and counts
 * and pages only when paging is given. The plain find query filters raw orders by id, work order
 * and case-insensitive order number. Each query command receives the system object in Execute and
 * must set QualetecSystem before calling Find, which reads from it. Both find methods are explicit
 * interface implementations, reachable only through IPurchaseOrderRepository.
 */
#region Using Directives

using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Service.Common.DTO;

#endregion Using Directives

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    /// <summary>
    /// This class handles all operations of Prevalence Layer for purchaseorder.
    /// </summary>
    public class PurchaseOrderRepository : PrevalenceRepository<IPurchaseOrder>, IPurchaseOrderRepository
    {
        public PurchaseOrderRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        #region Command Method

        protected override ICommand CreateInsertCommand(IPurchaseOrder obj)
        {
            return new AddPurchaseOrderCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IPurchaseOrder obj)
        {
            return new UpdatePurchaseOrderCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IPurchaseOrder obj)
        {
            return new DeletePurchaseOrder(obj);
        }

        #endregion Command Method

        #region Queries

        public override IQueryable<IPurchaseOrder> Find()
        {
            return QualetecContext.PurchaseOrders.AsQueryable();
        }

        protected override string GetKey()
        {
            return "PurchaseOrder";
        }        

        /// <summary>
        /// Find purchase order.
        /// </summary>
        /// <param name="request">Passes Search Criteria as parameter.</param>
	    QueryResult<IPurchaseOrder> IPurchaseOrderRepository.FindPurchaseOrder(FindPurchaseOrderRequest request)
	    {
            // Wraps the request in a query command; all filtering happens later in that command's
            // Execute.
            return ExecuteQuery<IPurchaseOrder>(new FindPurchaseOrderQuery(request));
	    }

        /// <summary>
        /// Find purchase order summary.
        /// </summary>
        /// <param name="request">Passes Search Criteria as parameter.</param>
        QueryResult<PurchaseOrderSummary> IPurchaseOrderRepository.FindPurchaseOrderSummary(FindPurchaseOrderSummaryRequest request)
        {
            return ExecuteQuery(new PurchaseOrderSummaryQuery(request));
        }

        /// <summary>
        /// Purchase order summary query class.
        /// </summary>
        private class PurchaseOrderSummaryQuery : QueryCommand<PurchaseOrderSummary>
        {
            /// <summary>
            /// Kept until Execute, where every filter is read from it.
            /// </summary>
            private FindPurchaseOrderSummaryRequest request;
            public PurchaseOrderSummaryQuery(FindPurchaseOrderSummaryRequest request)
                : base(null)
            {
                this.request = request;
            }

            /// <summary>
            /// The join ... into with DefaultIfEmpty makes this a left join: an order whose
            /// SupplierId matches no supplier still gives a row, with Supplier set to an empty
            /// string and SupplierId to Guid.Empty.
            /// </summary>
            protected override IQueryable<PurchaseOrderSummary> Find()
            {
                // Executing a join and assigns the result to a variable. 
                var orders = from po in QualetecSystem.PurchaseOrders
                             join spo in QualetecSystem.Suppliers on po.SupplierId equals spo.Id into SPO
                             from s in SPO.DefaultIfEmpty()
                             select new PurchaseOrderSummary()
                             {
                                 Id = po.Id,
                                 Supplier = s == null ? "" : s.CompanyName,
                                 SupplierId = s == null ? Guid.Empty : s.Id,
                                 WorkOrderId = po.WorkOrderId,
                                 OrderDate = po.OrderDate,
                                 OrderNumber = po.OrderNumber,
                                 PromisedDate = po.PromisedDate,
                                 Subtotal = po.Subtotal,
                                 StatusId = po.StatusId,
                                 Status = getStatus(po.StatusId),
                                 IsVoid = po.IsVoid,
                                 CreatedBy = po.CreatedBy,
                                 CreatedDate = po.CreatedDate,
                                 UpdatedBy = po.UpdatedBy,
                                 UpdatedDate = po.UpdatedDate
                             };

                // The projection, including each getStatus call, is deferred until the result is
                // enumerated.
                return orders.AsQueryable();
            }

            /// <summary>
            /// Return status
            /// </summary>
            private string getStatus(int statusId)
            {
                string status = "";

                // InProgress gets a spaced display text; any other id uses its enum member name,
                // and an id with no matching member gives null from Enum.GetName.
                if (statusId == (int)TordeMex.PurchaseOrderStatus.InProgress)
                    status = "In Progress";
                else
                    status = Enum.GetName(typeof(TordeMex.PurchaseOrderStatus), statusId);

                return status;
            }

            public override object Execute(object system)
            {
                // Must run before Find, because the join reads orders and suppliers from
                // QualetecSystem; a system that is not a DorlaBexSystem leaves it null.
                QualetecSystem = system as DorlaBexSystem;
                var query = Find();

                // A null or empty id list applies no filter.
                if (request.PurchaseOrderIds != null && request.PurchaseOrderIds.Any())
                    query = query.Where(x => request.PurchaseOrderIds.Contains(x.Id));

                // Uses Helper.Like here, whereas FindPurchaseOrderQuery compares order numbers for
                // equality.
                if (!string.IsNullOrWhiteSpace(request.OrderNumber))
                    query = query.Where(x => Helper.Like(x.OrderNumber, request.OrderNumber));

                // Filters the summary's SupplierId, so orders with no matching supplier carry
                // Guid.Empty and never match a given supplier.
                if (request.SupplierId != Guid.Empty)
                    query = query.Where(x => x.SupplierId == request.SupplierId);

                if (request.WorkOrderId != Guid.Empty)
                    query = query.Where(x => x.WorkOrderId == request.WorkOrderId);

                // Voided is matched by IsVoid rather than StatusId, so asking for Voided returns
                // every void order whatever its StatusId; any other status needs a non-void order
                // with that exact StatusId, and with no status voided orders are left out.
                if (request.StatusId != null)
                {
                    if (request.StatusId.Value == (int)TordeMex.PurchaseOrderStatus.Voided)
                        query = query.Where(x => x.IsVoid == true);
                    else
                    {
                        query = query.Where(x => x.IsVoid == false);
                        query = query.Where(x => x.StatusId == request.StatusId.GetValueOrDefault());
                    }
                }
                else
                    query = query.Where(x => x.IsVoid == false);
                
                // Date criteria come from the inherited GetDateQuery; when there are any, they are
                // applied through System.Linq.Dynamic as a translated predicate string with its
                // parameter values.
                Query dateCriteria = GetDateQuery(typeof(TordeMex.OrderFilterDate), request);

                if (dateCriteria.Any())
                    query = query.Where(dateCriteria.Translate(), dateCriteria.Values());

                Paging paging = request.Paging;
                int totalRows = 0;

                // The count is taken before Skip and Take, so it is the full filtered total: with
                // 45 matches, Skip 20 and Take 10 give 10 records and TotalRows 45. Without paging
                // TotalRows stays 0 and all filtered rows are returned.
                if (paging != null)
                {
                    totalRows = query.Count();
                    query = query.Skip(paging.Skip).Take(paging.Take);
                }

                // Records is the deferred query, so the filters run again when the caller
                // enumerates it.
                return new QueryResult<PurchaseOrderSummary>
                {
                    Records = query,
                    TotalRows = totalRows
                };
            }
        }

        /// <summary>
        /// Find purchase order query class.
        /// </summary>
        private class FindPurchaseOrderQuery : QueryCommand<IPurchaseOrder>
        {
            private FindPurchaseOrderRequest request;
            public FindPurchaseOrderQuery(FindPurchaseOrderRequest request)
                : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<IPurchaseOrder> Find()
            {
                return QualetecSystem.PurchaseOrders.AsQueryable();
            }

            /// <summary>
            /// Execute find purchase order.
            /// </summary>
            /// <param name="system">Passing system as parameters.</param>
            public override object Execute(object system)
            {
                // Set before Find, which reads PurchaseOrders from it.
                QualetecSystem = system as DorlaBexSystem;
                var query = Find();

                // Guid.Empty and blank strings mean an unset filter; no paging is applied and
                // TotalRows is left unset.
                if (request.PurchaseOrderId != Guid.Empty)
                    query = query.Where(q => q.Id == request.PurchaseOrderId);

                if (request.WorkOrderId != Guid.Empty)
                    query = query.Where(q => q.WorkOrderId == request.WorkOrderId);

                // An exact match that ignores case, so a partial order number finds nothing here.
                if (!string.IsNullOrWhiteSpace(request.OrderNumber))
                    query = query.Where(q => q.OrderNumber.Equals(request.OrderNumber, StringComparison.InvariantCultureIgnoreCase));

                return new QueryResult<IPurchaseOrder>
                {
                    Records = query
                };
            }
        }

        #endregion Queries
    }
}
