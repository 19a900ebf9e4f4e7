/*
 * Declares the purchase order repository contract: an IQueryable over IPurchaseOrder, an entity
 * lookup and a PurchaseOrderSummary lookup, each request-driven.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPurchaseOrderRepository : IUnitOfWorkRepository
    {
        IQueryable<IPurchaseOrder> Find();
        QueryResult<IPurchaseOrder> FindPurchaseOrder(FindPurchaseOrderRequest request);
        QueryResult<PurchaseOrderSummary> FindPurchaseOrderSummary(FindPurchaseOrderSummaryRequest request);
    }
}
