/*
 * Declares supplier operations: finding suppliers, their summaries, name summaries, finance
 * summaries and outstanding transactions, and adding, updating and deleting a supplier.
 */
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface ISupplierBusiness
    {
        FindSupplierResponse FindSupplier(FindSupplierRequest request);
        FindSupplierSummaryResponse FindSupplierSummary(FindSupplierSummaryRequest request);
        FindEntitySummaryNameResponse FindSupplierNameSummary(FindEntitySummaryNameRequest request);
        FindFinanceSummaryResponse FindFinanceSummary(FindFinanceSummaryRequest request);
        AddSupplierResponse AddSupplier(AddSupplierRequest request);
        UpdateSupplierResponse UpdateSupplier(UpdateSupplierRequest request);
        DeleteSupplierResponse DeleteSupplier(DeleteSupplierRequest request);
        FindOutStandingTransactionResponse FindOutStandingTransaction(FindOutStandingTransactionRequest request);
        /// <summary>
        /// This overload of AddSupplier takes the caller's unit of work and still returns an
        /// AddSupplierResponse.
        /// </summary>
        AddSupplierResponse AddSupplier(AddSupplierRequest request, IUnitOfWork uow);
    }
}
