/*
 * Declares a WCF service contract for supplier data: finding suppliers, their summaries and name
 * summaries; adding, updating and deleting suppliers; and reading a finance summary and
 * outstanding transactions. Each operation takes one request object from Common.Request and
 * returns a matching object from Common.Response.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    /// <summary>
    /// ServiceContract and OperationContract expose the interface and each marked method through
    /// WCF, so a new method needs the attribute too.
    /// </summary>
    [ServiceContract]
    public interface ISupplierService
    {
        [OperationContract]
        FindSupplierResponse FindSupplier(FindSupplierRequest request);

        [OperationContract]
        FindSupplierSummaryResponse FindSupplierSummary(FindSupplierSummaryRequest request);

        [OperationContract]
        FindEntitySummaryNameResponse FindSupplierNameSummary(FindEntitySummaryNameRequest request);

        [OperationContract]
        AddSupplierResponse AddSupplier(AddSupplierRequest request);

        [OperationContract]
        UpdateSupplierResponse UpdateSupplier(UpdateSupplierRequest request);

        [OperationContract]
        DeleteSupplierResponse DeleteSupplier(DeleteSupplierRequest request);

        [OperationContract]
        FindFinanceSummaryResponse FindFinanceSummary(FindFinanceSummaryRequest request);

        [OperationContract]
        FindOutStandingTransactionResponse FindOutStandingTransaction(FindOutStandingTransactionRequest request);
    }
}
