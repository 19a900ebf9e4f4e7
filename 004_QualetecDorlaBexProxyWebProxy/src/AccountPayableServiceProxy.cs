/*
 * Forwards account-payable operations to a remote service channel: supplier lookups and
 * maintenance, purchase orders, supplier invoices and payments, and external parts jobs. Each
 * public method wraps the same-named channel call in a lambda and passes it, with the request, to
 * the inherited Execute, whose result is returned unchanged. The constructor hands session and
 * endpoint details to the base class and turns on channel reuse. The endpoint address comes from
 * the GetWebServiceConfig override, and the session id can be replaced later through the
 * write-only UserSessionId property.
 */
using System;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common;


namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    /// <summary>
    /// The generic argument fixes the channel type that every Execute lambda receives, so each
    /// forwarded call is checked at compile time against the channel contract.
    /// </summary>
    public class AccountPayableServiceProxy : ServiceProxyBase<IAccountPayableServiceChannel>, IAccountPayableService, ISession
    {
        /// <summary>
        /// All four arguments go unchanged to the base constructor, which holds the session and
        /// connection settings used by every later call.
        /// </summary>
        public AccountPayableServiceProxy(Guid userSessionId, string machineName, int port, int protocolType)
            : base(userSessionId, machineName,  port, protocolType)
        {
            // Runs after the base constructor, so the reuse flag is in place before any operation
            // can go through Execute.
            ReuseChannel = true;
        }

        /// <summary>
        /// Write-only: callers can swap the session for later calls but cannot read it back through
        /// this property.
        /// </summary>
        public Guid UserSessionId
        {
            // Writes the inherited SessionId, so calls made after the assignment use the new
            // value.
            set { SessionId = value; }
        }

        /// <summary>
        /// Override the base calls to get the service address, in place of building one from the
        /// constructor's machine name and port.
        /// </summary>
        protected override string GetWebServiceConfig()
        {
            // Reads a shared static setting, so every instance of this proxy uses the same
            // account-payable address.
            return WebServiceConfiguration.AccountPayable_WebService_Uri;
        }

        #region ISupplierService Members

        /// <summary>
        /// Each method follows the same pattern: the lambda is not run here but given to Execute,
        /// which calls it with the channel. The request object is passed to Execute as well as
        /// captured in the lambda.
        /// </summary>
        public FindSupplierResponse FindSupplier(FindSupplierRequest request)
        {
            return Execute(c => c.FindSupplier(request), request);
        }

        public FindSupplierSummaryResponse FindSupplierSummary(FindSupplierSummaryRequest request)
        {
            return Execute(c => c.FindSupplierSummary(request), request);
        }

        /// <summary>
        /// Request and response types are spelled out with their namespace, but they resolve to the
        /// same common request and response namespaces imported at the top.
        /// </summary>
        public Service.Common.Response.FindEntitySummaryNameResponse FindSupplierNameSummary(Service.Common.Request.FindEntitySummaryNameRequest request)
        {
            return Execute(c => c.FindSupplierNameSummary(request), request);
        }

        public AddSupplierResponse AddSupplier(AddSupplierRequest request)
        {
            return Execute(c => c.AddSupplier(request), request);
        }

        public UpdateSupplierResponse UpdateSupplier(UpdateSupplierRequest request)
        {
            return Execute(c => c.UpdateSupplier(request), request);
        }

        public DeleteSupplierResponse DeleteSupplier(DeleteSupplierRequest request)
        {
            return Execute(c => c.DeleteSupplier(request), request);
        }

        public FindFinanceSummaryResponse FindFinanceSummary(FindFinanceSummaryRequest request)
        {
            return Execute(c => c.FindFinanceSummary(request), request);
        }

        public FindOutStandingTransactionResponse FindOutStandingTransaction(FindOutStandingTransactionRequest request)
        {
            return Execute(c => c.FindOutStandingTransaction(request), request);
        }


        #endregion

        #region IPurchaseOrderService Members

        /// <summary>
        /// The purchase-order operations use the same channel and session as the supplier
        /// operations, because they share one proxy instance.
        /// </summary>
        public FindPurchaseOrderResponse FindPurchaseOrder(FindPurchaseOrderRequest request)
        {
            return Execute(c => c.FindPurchaseOrder(request), request);
        }

        public FindPurchaseOrderSummaryResponse FindPurchaseOrderSummary(FindPurchaseOrderSummaryRequest request)
        {
            return Execute(c => c.FindPurchaseOrderSummary(request), request);
        }

        public AddPurchaseOrderResponse AddPurchaseOrder(AddPurchaseOrderRequest request)
        {
            return Execute(c => c.AddPurchaseOrder(request), request);
        }

        public UpdatePurchaseOrderResponse UpdatePurchaseOrder(UpdatePurchaseOrderRequest request)
        {
            return Execute(c => c.UpdatePurchaseOrder(request), request);
        }

        public DeletePurchaseOrderResponse DeletePurchaseOrder(DeletePurchaseOrderRequest request)
        {
            return Execute(c => c.DeletePurchaseOrder(request), request);
        }

        public VoidPurchaseOrderResponse VoidPurchaseOrder(VoidPurchaseOrderRequest request)
        {
            return Execute(c => c.VoidPurchaseOrder(request), request);
        }

        public ReceiveItemResponse ReceiveItem(ReceiveItemRequest request)
        {
            return Execute(c => c.ReceiveItem(request), request);
        }

        /// <summary>
        /// Only forwards the conversion request; whatever purchase-order and invoice records the
        /// conversion creates or changes is decided by the service.
        /// </summary>
        public ConvertPurchaseOrderToSupplierInvoiceResponse ConvertPurchaseOrderToSupplierInvoice(ConvertPurchaseOrderToSupplierInvoiceRequest request)
        {
            return Execute(c => c.ConvertPurchaseOrderToSupplierInvoice(request), request);
        }
        #endregion

        #region ISupplierInvoiceService Members

        /// <summary>
        /// Invoice and payment operations reach the same channel interface as the sections above,
        /// through the one Execute entry point.
        /// </summary>
        public FindSupplierInvoiceResponse FindSupplierInvoice(FindSupplierInvoiceRequest request)
        {
            return Execute(c => c.FindSupplierInvoice(request), request);
        }

        public FindSupplierInvoiceSummaryResponse FindSupplierInvoiceSummary(FindSupplierInvoiceSummaryRequest request)
        {
            return Execute(c => c.FindSupplierInvoiceSummary(request), request);
        }

        /// <summary>
        /// The public name ends in Summary, but the request and response types do not; the channel
        /// method has the public name, so a rename must keep both in step.
        /// </summary>
        public FindSupplierInvoiceDueResponse FindSupplierInvoiceDueSummary(FindSupplierInvoiceDueRequest request)
        {
            return Execute(c => c.FindSupplierInvoiceDueSummary(request), request);
        }

        public FindPaymentSummaryResponse FindPaymentSummary(FindPaymentSummaryRequest request)
        {
            return Execute(c => c.FindPaymentSummary(request), request);
        }

        public FindSupplierInvoicePaymentResponse FindSupplierInvoicePayment(FindSupplierInvoicePaymentRequest request)
        {
            return Execute(c => c.FindSupplierInvoicePayment(request), request);
        }

        public FindPaymentResponse FindPayment(FindPaymentRequest request)
        {
            return Execute(c => c.FindPayment(request), request);
        }

        public AddSupplierInvoiceResponse AddSupplierInvoice(AddSupplierInvoiceRequest request)
        {
            return Execute(c => c.AddSupplierInvoice(request), request);
        }

        public CreateCreditNoteResponse CreateCreditNote(CreateCreditNoteRequest request)
        {
            return Execute(c => c.CreateCreditNote(request), request);
        }

        public UpdateSupplierInvoiceResponse UpdateSupplierInvoice(UpdateSupplierInvoiceRequest request)
        {
            return Execute(c => c.UpdateSupplierInvoice(request), request);
        }

        public VoidSupplierInvoiceResponse VoidSupplierInvoice(VoidSupplierInvoiceRequest request)
        {
            return Execute(c => c.VoidSupplierInvoice(request), request);
        }

        /// <summary>
        /// PaySupplierInvoice, IssuePayment and UpdatePayment are separate channel calls, so the
        /// proxy adds no grouping or ordering between them.
        /// </summary>
        public PaySupplierInvoiceResponse PaySupplierInvoice(PaySupplierInvoiceRequest request)
        {
            return Execute(c => c.PaySupplierInvoice(request), request);
        }

        public IssuePaymentResponse IssuePayment(IssuePaymentRequest request)
        {
            return Execute(c => c.IssuePayment(request), request);
        }

        public UpdatePaymentResponse UpdatePayment(UpdatePaymentRequest request)
        {
            return Execute(c => c.UpdatePayment(request), request);
        }

        #endregion

        #region IPartsTraderService Members

        /// <summary>
        /// The parts-job requests are written with their full namespace, which is the same imported
        /// request namespace.
        /// </summary>
        public CreatePartsTraderJobResponse CreatePartsTraderJob(Qualetec.DorlaBex.Service.Common.Request.CreatePartsTraderJobRequest request)
        {
            return Execute(c => c.CreatePartsTraderJob(request), request);
        }

        public FindPartsTraderJobResponse FindPartsTraderJob(Qualetec.DorlaBex.Service.Common.Request.FindPartsTraderJobRequest request)
        {
            return Execute(c => c.FindPartsTraderJob(request), request);
        }

        /// <summary>
        /// The public name SynchronizeData is shorter than its request and response types, but it
        /// matches the channel method, which is what the lambda calls.
        /// </summary>
        public SynchronizePartsTraderDataResponse SynchronizeData(Qualetec.DorlaBex.Service.Common.Request.SynchronizePartsTraderDataRequest request)
        {
            return Execute(c => c.SynchronizeData(request), request);
        }

        public FindPartsTraderOrderResponse FindPartsTraderOrder(Qualetec.DorlaBex.Service.Common.Request.FindPartsTraderOrderRequest request)
        {
            return Execute(c => c.FindPartsTraderOrder(request), request);
        }

        public SaveAsQualetecPurchaseOrderResponse SaveAsQualetecPurchaseOrder(Qualetec.DorlaBex.Service.Common.Request.SaveAsQualetecPurchaseOrderRequest request)
        {
            return Execute(c => c.SaveAsQualetecPurchaseOrder(request), request);
        }

        /// <summary>
        /// Forwarded like every other method, so any error handling or retry comes from Execute and
        /// the channel, not from this class.
        /// </summary>
        public ConfirmPartsTraderJobResponse ConfirmPartsTraderJob(Qualetec.DorlaBex.Service.Common.Request.ConfirmPartsTraderJobRequest request)
        {
            return Execute(c => c.ConfirmPartsTraderJob(request), request);
        }

        #endregion
    }
}
