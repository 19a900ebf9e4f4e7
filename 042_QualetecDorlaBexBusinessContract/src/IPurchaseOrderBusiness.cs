/*
 * Declares purchase-order operations: find, summarize, add, update, delete and void, receiving
 * items and converting an order into a supplier invoice, each request-in, response-out.
 */
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IPurchaseOrderBusiness
    {
        FindPurchaseOrderResponse FindPurchaseOrder(FindPurchaseOrderRequest request);
        FindPurchaseOrderSummaryResponse FindPurchaseOrderSummary(FindPurchaseOrderSummaryRequest request);
        AddPurchaseOrderResponse AddPurchaseOrder(AddPurchaseOrderRequest request);
        UpdatePurchaseOrderResponse UpdatePurchaseOrder(UpdatePurchaseOrderRequest request);
        DeletePurchaseOrderResponse DeletePurchaseOrder(DeletePurchaseOrderRequest request);
        VoidPurchaseOrderResponse VoidPurchaseOrder(VoidPurchaseOrderRequest request);
        ReceiveItemResponse ReceiveItem(ReceiveItemRequest request);
        ConvertPurchaseOrderToSupplierInvoiceResponse ConvertPurchaseOrderToSupplierInvoice(ConvertPurchaseOrderToSupplierInvoiceRequest request);
        /// <summary>
        /// These overloads of add and update take the caller's unit of work; the add still returns
        /// its response, while the update returns nothing.
        /// </summary>
        AddPurchaseOrderResponse AddPurchaseOrder(AddPurchaseOrderRequest request, IUnitOfWork uow);
        void UpdatePurchaseOrder(UpdatePurchaseOrderRequest request, IUnitOfWork uow);
    }
}
