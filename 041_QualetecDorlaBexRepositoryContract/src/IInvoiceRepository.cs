/*
 * Declares the invoice repository contract: an IQueryable over IInvoice, a full-entity lookup and
 * two DTO lookups, each with its own request type.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IInvoiceRepository : IUnitOfWorkRepository
    {
        IQueryable<IInvoice> Find();
        QueryResult<IInvoice> FindInvoice(FindInvoiceRequest request);
        QueryResult<InvoiceSummary> FindInvoiceSummay(FindInvoiceSummaryRequest request);
        /// <summary>
        /// Shares the InvoiceDueSummary result type with
        /// IInvoicePaymentRepository.FindInvoicePaymentSummary.
        /// </summary>
        QueryResult<InvoiceDueSummary> FindInvoiceDueSummary(FindInvoiceDueRequest request);
    }
}
