/*
 * Merges nine contracts into one WCF service contract and adds eight request-reply operations of
 * its own. A service class implementing this interface must also implement every inherited
 * operation, and clients reach all of them through this one contract.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IAccountReceivableService : ICustomerService, IEmployeeService, IVehicleService, IContactService, INoteService, IQuoteService, IWorkOrderService, IInvoiceService, ICardService
    {
        /// <summary>
        /// FindPayment, FindPaymentSummary, IssuePayment and UpdatePayment use the same request and
        /// response types that ISupplierInvoiceService declares. A change to those types therefore
        /// affects both contracts.
        /// </summary>
        [OperationContract]
        FindPaymentResponse FindPayment(FindPaymentRequest request);

        [OperationContract]
        FindPaymentSummaryResponse FindPaymentSummary(FindPaymentSummaryRequest request);

        [OperationContract]
        FindInvoiceDueResponse FindInvoiceDueSummary(FindInvoiceDueRequest request);

        [OperationContract]
        FindInvoicePaymentResponse FindInvoicePayment(FindInvoicePaymentRequest request);

        [OperationContract]
        ReceivePaymentResponse ReceivePayment(ReceivePaymentRequest request);

        [OperationContract]
        IssuePaymentResponse IssuePayment(IssuePaymentRequest request);

        [OperationContract]
        UpdatePaymentResponse UpdatePayment(UpdatePaymentRequest request);

        [OperationContract]
        VoidPaymentResponse VoidPayment(VoidPaymentRequest request);
    }
}
