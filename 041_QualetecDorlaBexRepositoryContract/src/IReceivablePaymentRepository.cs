/*
 * Declares the receivable payment repository contract over IPayment: entity and summary lookups
 * plus a per-invoice payment lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IReceivablePaymentRepository : IUnitOfWorkRepository
    {
        IQueryable<IPayment> Find();
        QueryResult<IPayment> FindReceivedPayment(FindPaymentRequest request);
        QueryResult<PaymentSummary> FindReceivedPaymentSummary(FindPaymentSummaryRequest request);
        /// <summary>
        /// The only lookup here that yields the concrete InvoicePayment type, driven by its own
        /// FindReceivedInvoicePaymentRequest.
        /// </summary>
        QueryResult<InvoicePayment> FindReceivedInvoicePayment(FindReceivedInvoicePaymentRequest request);
    }
}
