/*
 * Declares eight WCF operations that IAccountPayableService inherits, each taking one request
 * message and returning one response. Besides find, summary find, add, update, delete and void,
 * the contract has operations to receive items and to convert an order to a supplier invoice.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IPurchaseOrderService
    {
        [OperationContract]
        FindPurchaseOrderResponse FindPurchaseOrder(FindPurchaseOrderRequest request);

        [OperationContract]
        FindPurchaseOrderSummaryResponse FindPurchaseOrderSummary(FindPurchaseOrderSummaryRequest request);

        [OperationContract]
        AddPurchaseOrderResponse AddPurchaseOrder(AddPurchaseOrderRequest request);

        [OperationContract]
        UpdatePurchaseOrderResponse UpdatePurchaseOrder(UpdatePurchaseOrderRequest request);

        [OperationContract]
        DeletePurchaseOrderResponse DeletePurchaseOrder(DeletePurchaseOrderRequest request);

        [OperationContract]
        VoidPurchaseOrderResponse VoidPurchaseOrder(VoidPurchaseOrderRequest request);

        [OperationContract]
        ReceiveItemResponse ReceiveItem(ReceiveItemRequest request);

        /// <summary>
        /// The conversion lives in this contract, while the supplier invoice operations are in
        /// ISupplierInvoiceService; IAccountPayableService merges both contracts.
        /// </summary>
        [OperationContract]
        ConvertPurchaseOrderToSupplierInvoiceResponse ConvertPurchaseOrderToSupplierInvoice(ConvertPurchaseOrderToSupplierInvoiceRequest request);
    }
}
