/*
 * Declares the payable payment repository contract over IPayment, with an entity lookup and a
 * PaymentSummary lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface IPayablePaymentRepository : IUnitOfWorkRepository
    {
        IQueryable<IPayment> Find();
        /// <summary>
        /// Uses the same FindPaymentRequest and FindPaymentSummaryRequest types as the receivable
        /// payment repository.
        /// </summary>
        QueryResult<IPayment> FindPaidPayment(FindPaymentRequest request);
        QueryResult<PaymentSummary> FindPaidPaymentSummary(FindPaymentSummaryRequest request);
    }
}
