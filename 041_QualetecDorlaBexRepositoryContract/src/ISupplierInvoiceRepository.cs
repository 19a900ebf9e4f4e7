/*
 * Declares the supplier invoice repository contract: an IQueryable over ISupplierInvoice, an
 * entity lookup and summary and due-summary lookups.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface ISupplierInvoiceRepository : IUnitOfWorkRepository
    {
        IQueryable<ISupplierInvoice> Find();
        QueryResult<ISupplierInvoice> FindSupplierInvoice(FindSupplierInvoiceRequest request);
        QueryResult<SupplierInvoiceSummary> FindSupplierInvoiceSummary(FindSupplierInvoiceSummaryRequest request);
        /// <summary>
        /// Returns the same SupplierInvoiceDueSummary DTO as the supplier invoice payment
        /// repository's summary lookup.
        /// </summary>
        QueryResult<SupplierInvoiceDueSummary> FindSupplierInvoiceDueSummary(FindSupplierInvoiceDueRequest request);
    }
}
