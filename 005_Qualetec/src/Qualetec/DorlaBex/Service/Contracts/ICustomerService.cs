/*
 * Declares fourteen WCF operations, each mapping one request message to one response, and
 * IAccountReceivableService inherits them. Besides customer find, add, update, delete, import and
 * merge, the contract also holds payment-term operations, a lookup of outstanding transactions and
 * an invoice import.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface ICustomerService
    {
        [OperationContract]
        FindCustomerResponse FindCustomer(FindCustomerRequest request);

        [OperationContract]
        FindCustomerSummaryResponse FindCustomerSummary(FindCustomerSummaryRequest request);

        /// <summary>
        /// Shares FindEntitySummaryNameRequest and FindEntitySummaryNameResponse with the
        /// name-summary operations of IContactService and IEmployeeService.
        /// </summary>
        [OperationContract]
        FindEntitySummaryNameResponse FindEntitySummaryName(FindEntitySummaryNameRequest request);

        [OperationContract]
        AddCustomerResponse AddCustomer(AddCustomerRequest request);

        [OperationContract]
        UpdateCustomerResponse UpdateCustomer(UpdateCustomerRequest request);

        [OperationContract]
        DeleteCustomerResponse DeleteCustomer(DeleteCustomerRequest request);

        [OperationContract]
        FindPaymentTermResponse FindPaymentTerm(FindPaymentTermRequest request);

        [OperationContract]
        AddPaymentTermResponse AddPaymentTerm(AddPaymentTermRequest request);

        [OperationContract]
        UpdatePaymentTermResponse UpdatePaymentTerm(UpdatePaymentTermRequest request);

        /// <summary>
        /// Clients call this DeletePayment, because WCF takes the operation name from the method.
        /// Its messages are the payment-term types.
        /// </summary>
        [OperationContract]
        DeletePaymentTermResponse DeletePayment(DeletePaymentTermRequest request);

        /// <summary>
        /// ImportCustomer and ImportInvoice each have their own request and response pair.
        /// </summary>
        [OperationContract]
        ImportCustomerResponse ImportCustomer(ImportCustomerRequest request);

        [OperationContract]
        FindOutStandingTransactionResponse FindOutStandingTransaction(FindOutStandingTransactionRequest request);

        [OperationContract]
        ImportInvoiceResponse ImportInvoice(ImportInvoiceRequest request);

        [OperationContract]
        MergeCustomerResponse MergeCustomer(MergeCustomerRequest request);
    }
}
