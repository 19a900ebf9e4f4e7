/*
 * Stores and reads invoice payments through a Bamboo prevalence engine. The overrides give the
 * base repository a command object for each insert, update or delete. Reads query the in-memory
 * InvoicePayments collection of QualetecContext, and payment summaries run as a separate query
 * object.
 */
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class InvoicePaymentRepository : PrevalenceRepository<IInvoicePayment>, IInvoicePaymentRepository
    {
        public InvoicePaymentRepository(PrevalenceEngine context):base(context)
        {
            
        }

        /// <summary>
        /// Changes go through command objects, which the prevalence engine can log and replay,
        /// rather than editing the collection directly.
        /// </summary>
        protected override ICommand CreateInsertCommand(IInvoicePayment obj)
        {
            return new AddInvoicePaymentCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IInvoicePayment obj)
        {
            return new UpdateInvoicePaymentCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IInvoicePayment obj)
        {
            return new DeleteInvoicePaymentCommand(obj);
        }

        /// <summary>
        /// AsQueryable over an in-memory collection means LINQ filters run against objects in
        /// memory, not a database.
        /// </summary>
        public override System.Linq.IQueryable<IInvoicePayment> Find()
        {
            return QualetecContext.InvoicePayments.AsQueryable();
        }

        /// <summary>
        /// The request is wrapped in a query object and run by the inherited ExecuteQuery, yielding
        /// InvoiceDueSummary results.
        /// </summary>
        public QueryResult<InvoiceDueSummary> FindInvoicePaymentSummary(FindInvoicePaymentRequest request)
        {
            return this.ExecuteQuery(new InvoicePaymentSummaryQuery(request));
        }
    }
}
