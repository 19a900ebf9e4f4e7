/*
 * Declares the work order repository contract: an IQueryable over IWorkOrder, an entity lookup, a
 * summary lookup and a status lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IWorkOrderRepository : IUnitOfWorkRepository
    {
        IQueryable<IWorkOrder> Find();
        QueryResult<IWorkOrder> FindWorkOrder(FindWorkOrderRequest request);
        QueryResult<WorkOrderSummary> FindWorkOrderSummary(FindWorkOrderSummaryRequest request);
        /// <summary>
        /// Returns WorkOrderStatus values through the same QueryResult wrapper as the other
        /// lookups.
        /// </summary>
        QueryResult<WorkOrderStatus> FindWorkOrderStatus(FindWorkOrderStatusRequest request);
    }
}
