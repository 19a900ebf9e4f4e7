/*
 * Exposes supplier, purchase-order, supplier-invoice and BusinessServices.PartsTrader operations
 * as one per-call WCF service. Each operation hands its request to BaseService.Execute together
 * with a lambda that calls one business service reached through BusinessServices. Execute checks
 * the request's session first, and it returns any thrown exception as a response of the
 * operation's own type with Success = false and the exception text in Message. The class has no
 * fields, so the operations share no state at this layer and may be called in any order.
 */
using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service
{
    /// <summary>
    /// PerCall makes WCF build a new instance for every incoming call, using the parameterless
    /// constructor below, so nothing stored on the instance would survive from one operation to the
    /// next.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class AccountPayableService : BaseService,
          IAccountPayableService
        , ISupplierService
        , IPurchaseOrderService
        , ISupplierInvoiceService
        , IPartsTraderService
    {
        public AccountPayableService()
        {

        }

        #region ISupplierService

        /// <summary>
        /// Supplier operations go to SupplierBuisnessService; if the session is not active, that
        /// business service is never called and the response comes back with SessionTimeout set.
        /// </summary>
        public FindSupplierResponse FindSupplier(FindSupplierRequest request)
        {
            return Execute(r => BusinessServices.SupplierBuisnessService.FindSupplier(r), request);
        }

        /// <summary>
        /// Summary form of the supplier lookup, passed unchanged to the same business service.
        /// </summary>
        public FindSupplierSummaryResponse FindSupplierSummary(FindSupplierSummaryRequest request)
        {
            return Execute(r => BusinessServices.SupplierBuisnessService.FindSupplierSummary(r), request);
        }

        /// <summary>
        /// Uses the shared FindEntitySummaryNameRequest type, which the customer, employee and
        /// contact name lookups in AccountReceivableService also take, but here it is always
        /// answered by SupplierBuisnessService.
        /// </summary>
        public FindEntitySummaryNameResponse FindSupplierNameSummary(FindEntitySummaryNameRequest request)
        {
            return Execute(r => BusinessServices.SupplierBuisnessService.FindSupplierNameSummary(r), request);
        }

        /// <summary>
        /// The request is passed through untouched; any validation happens inside
        /// SupplierBuisnessService, and a thrown exception comes back as an AddSupplierResponse
        /// with Success = false.
        /// </summary>
        public AddSupplierResponse AddSupplier(AddSupplierRequest request)
        {
            return Execute(r => BusinessServices.SupplierBuisnessService.AddSupplier(r), request);
        }

        public UpdateSupplierResponse UpdateSupplier(UpdateSupplierRequest request)
        {
            return Execute(r => BusinessServices.SupplierBuisnessService.UpdateSupplier(r), request);
        }

        /// <summary>
        /// Deletion is a single business call; this layer does not check for linked purchase orders
        /// or invoices first.
        /// </summary>
        public DeleteSupplierResponse DeleteSupplier(DeleteSupplierRequest request)
        {
            return Execute(r => BusinessServices.SupplierBuisnessService.DeleteSupplier(r), request);
        }

        /// <summary>
        /// AccountReceivableService exposes FindFinanceSummary with the same types but sends it to
        /// CustomerBusinessService; this one is answered from the supplier side.
        /// </summary>
        public FindFinanceSummaryResponse FindFinanceSummary(FindFinanceSummaryRequest request)
        {
            return Execute(r => BusinessServices.SupplierBuisnessService.FindFinanceSummary(r), request);
        }

        /// <summary>
        /// Same pairing as FindFinanceSummary: the receivable service has a customer-side version
        /// with these types, while this one asks SupplierBuisnessService.
        /// </summary>
        public FindOutStandingTransactionResponse FindOutStandingTransaction(FindOutStandingTransactionRequest request)
        {
            return Execute(r => BusinessServices.SupplierBuisnessService.FindOutStandingTransaction(r), request);
        }

        #endregion

        #region IPurchaseOrderService

        /// <summary>
        /// All purchase-order operations below go to BusinessServices.PurchaseOrder with the
        /// request object unchanged.
        /// </summary>
        public FindPurchaseOrderResponse FindPurchaseOrder(FindPurchaseOrderRequest request)
        {
            return Execute(r => BusinessServices.PurchaseOrder.FindPurchaseOrder(r), request);
        }

        public FindPurchaseOrderSummaryResponse FindPurchaseOrderSummary(FindPurchaseOrderSummaryRequest request)
        {
            return Execute(r => BusinessServices.PurchaseOrder.FindPurchaseOrderSummary(r), request);
        }

        public AddPurchaseOrderResponse AddPurchaseOrder(AddPurchaseOrderRequest request)
        {
            return Execute(r => BusinessServices.PurchaseOrder.AddPurchaseOrder(r), request);
        }

        public UpdatePurchaseOrderResponse UpdatePurchaseOrder(UpdatePurchaseOrderRequest request)
        {
            return Execute(r => BusinessServices.PurchaseOrder.UpdatePurchaseOrder(r), request);
        }

        public DeletePurchaseOrderResponse DeletePurchaseOrder(DeletePurchaseOrderRequest request)
        {
            return Execute(r => BusinessServices.PurchaseOrder.DeletePurchaseOrder(r), request);
        }

        /// <summary>
        /// Voiding and deleting are separate business calls, and this class applies no rule about
        /// which one a given order allows.
        /// </summary>
        public VoidPurchaseOrderResponse VoidPurchaseOrder(VoidPurchaseOrderRequest request)
        {
            return Execute(r => BusinessServices.PurchaseOrder.VoidPurchaseOrder(r), request);
        }

        /// <summary>
        /// Receiving items is one business call, so any change it makes to order or stock state is
        /// made inside BusinessServices.PurchaseOrder.
        /// </summary>
        public ReceiveItemResponse ReceiveItem(ReceiveItemRequest request)
        {
            return Execute(r => BusinessServices.PurchaseOrder.ReceiveItem(r), request);
        }

        /// <summary>
        /// Handled by BusinessServices.PurchaseOrder rather than BusinessServices.SupplierInvoice,
        /// even though the supplier-invoice operations below live on that other business service.
        /// </summary>
        public ConvertPurchaseOrderToSupplierInvoiceResponse ConvertPurchaseOrderToSupplierInvoice(ConvertPurchaseOrderToSupplierInvoiceRequest request)
        {
            return Execute(r => BusinessServices.PurchaseOrder.ConvertPurchaseOrderToSupplierInvoice(r), request);
        }

        #endregion

        #region ISupplierInvoiceService

        /// <summary>
        /// Supplier-invoice and supplier-payment operations below go to
        /// BusinessServices.SupplierInvoice.
        /// </summary>
        public FindSupplierInvoiceResponse FindSupplierInvoice(FindSupplierInvoiceRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.FindSupplierInvoice(r), request);
        }

        public FindSupplierInvoiceSummaryResponse FindSupplierInvoiceSummary(FindSupplierInvoiceSummaryRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.FindSupplierInvoiceSummary(r), request);
        }

        /// <summary>
        /// The operation name ends in Summary while its request and response types do not; the
        /// business method carries the operation's name.
        /// </summary>
        public FindSupplierInvoiceDueResponse FindSupplierInvoiceDueSummary(FindSupplierInvoiceDueRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.FindSupplierInvoiceDueSummary(r), request);
        }

        public FindPaymentSummaryResponse FindPaymentSummary(FindPaymentSummaryRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.FindPaymentSummary(r), request);
        }

        public FindSupplierInvoicePaymentResponse FindSupplierInvoicePayment(FindSupplierInvoicePaymentRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.FindSupplierInvoicePayment(r), request);
        }

        public FindPaymentResponse FindPayment(FindPaymentRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.FindPayment(r), request);
        }

        public AddSupplierInvoiceResponse AddSupplierInvoice(AddSupplierInvoiceRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.AddSupplierInvoice(r), request);
        }

        /// <summary>
        /// AccountReceivableService exposes CreateCreditNote with the same request and response
        /// types but routes it to BusinessServices.Invoice, so the class that receives the call
        /// decides which side handles the credit note.
        /// </summary>
        public CreateCreditNoteResponse CreateCreditNote(CreateCreditNoteRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.CreateCreditNote(r), request);
        }

        public UpdateSupplierInvoiceResponse UpdateSupplierInvoice(UpdateSupplierInvoiceRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.UpdateSupplierInvoice(r), request);
        }

        public VoidSupplierInvoiceResponse VoidSupplierInvoice(VoidSupplierInvoiceRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.VoidSupplierInvoice(r), request);
        }

        /// <summary>
        /// Paying an invoice and issuing a payment are distinct operations, each forwarded as its
        /// own business call.
        /// </summary>
        public PaySupplierInvoiceResponse PaySupplierInvoice(PaySupplierInvoiceRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.PaySupplierInvoice(r), request);
        }

        /// <summary>
        /// IssuePayment and UpdatePayment share their contract types with AccountReceivableService,
        /// which sends them to BusinessServices.Invoice; here they go to the supplier-invoice
        /// business service.
        /// </summary>
        public IssuePaymentResponse IssuePayment(IssuePaymentRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.IssuePayment(r), request);
        }

        public UpdatePaymentResponse UpdatePayment(UpdatePaymentRequest request)
        {
            return Execute(r => BusinessServices.SupplierInvoice.UpdatePayment(r), request);
        }

        #endregion

        #region IPartsTraderService

        /// <summary>
        /// Operations in this region call BusinessServices.PartsTrader, and each one still passes
        /// the session check first.
        /// </summary>
        public CreatePartsTraderJobResponse CreatePartsTraderJob(CreatePartsTraderJobRequest request)
        {
            return Execute(r => BusinessServices.PartsTrader.CreatePartsTraderJob(r), request);
        }

        /// <summary>
        /// Still wrapped in Execute, so an inactive session returns SessionTimeout instead of the
        /// fixed success response built here.
        /// </summary>
        public FindPartsTraderJobResponse FindPartsTraderJob(FindPartsTraderJobRequest request)
        {
            // No business method finds a PartsTrader job and the response carries no data.
            return Execute(r => new FindPartsTraderJobResponse { Success = true }, request);
        }

        /// <summary>
        /// Exposed as SynchronizeData, without a PartsTrader prefix, and forwarded to
        /// BusinessServices.PartsTrader.SynchronizeData.
        /// </summary>
        public SynchronizePartsTraderDataResponse SynchronizeData(SynchronizePartsTraderDataRequest request)
        {
            return Execute(r => BusinessServices.PartsTrader.SynchronizeData(r), request);
        }

        public FindPartsTraderOrderResponse FindPartsTraderOrder(FindPartsTraderOrderRequest request)
        {
            return Execute(r => BusinessServices.PartsTrader.FindPartsTraderOrder(r), request);
        }

        /// <summary>
        /// Forwarded to BusinessServices.PartsTrader, not BusinessServices.PurchaseOrder; this
        /// class makes no purchase-order call of its own for it.
        /// </summary>
        public SaveAsQualetecPurchaseOrderResponse SaveAsQualetecPurchaseOrder(SaveAsQualetecPurchaseOrderRequest request)
        {
            return Execute(r => BusinessServices.PartsTrader.SaveAsQualetecPurchaseOrder(r), request);
        }

        public ConfirmPartsTraderJobResponse ConfirmPartsTraderJob(ConfirmPartsTraderJobRequest request)
        {
            return Execute(r => BusinessServices.PartsTrader.ConfirmPartsTraderJob(r), request);
        }

        #endregion
    }
}
