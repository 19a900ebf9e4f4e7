/*
 * Declares the customer business contract: searches for customers, summaries, names, finance and
 * outstanding transactions, alongside add, update and delete, bulk import and merging. Each call
 * takes one request and returns its own response type.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface ICustomerBusiness
    {
        FindCustomerResponse FindCustomer(FindCustomerRequest request);
        FindCustomerSummaryResponse FindCustomerSummary(FindCustomerSummaryRequest request);
        FindEntitySummaryNameResponse FindEntitySummaryName(FindEntitySummaryNameRequest request);
        FindFinanceSummaryResponse FindFinanceSummary(FindFinanceSummaryRequest request);
        AddCustomerResponse AddCustomer(AddCustomerRequest request);
        UpdateCustomerResponse UpdateCustomer(UpdateCustomerRequest request);
        DeleteCustomerResponse DeleteCustomer(DeleteCustomerRequest request);
        /// <summary>
        /// Outstanding transactions are fetched through their own request rather than through the
        /// finance summary call.
        /// </summary>
        FindOutStandingTransactionResponse FindOutStandingTransaction(FindOutStandingTransactionRequest request);
        ImportCustomerResponse ImportCustomer(ImportCustomerRequest request);
        /// <summary>
        /// Merging takes a dedicated MergeCustomerRequest and returns a MergeCustomerResponse,
        /// separate from update and delete.
        /// </summary>
        MergeCustomerResponse MergeCustomer(MergeCustomerRequest request);
    }
}
