/*
 * Records supplier invoice payments and reports how each payment is applied to supplier invoices.
 * Inserts go through an add invoice payment command. The read path is
 * FindSupplierInvoicePaymentSummary, whose nested query joins payments to invoices and projects
 * each pair into a SupplierInvoiceDueSummary. The query can be narrowed to one payment id and has
 * no paging or total count.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence
{
    using System;
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository.Contract;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class SupplierInvoicePaymentRepository : PrevalenceRepository<IInvoicePayment>, ISupplierInvoicePaymentRepository
    {
        public SupplierInvoicePaymentRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(IInvoicePayment obj)
        {
            return new AddInvoicePaymentCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IInvoicePayment obj)
        {
            throw new NotImplementedException();
        }

        protected override ICommand CreateDeleteCommand(IInvoicePayment obj)
        {
            throw new NotImplementedException();
        }

        public override IQueryable<IInvoicePayment> Find()
        {
            throw new NotImplementedException();
        }

        public QueryResult<SupplierInvoiceDueSummary> FindSupplierInvoicePaymentSummary(FindSupplierInvoicePaymentRequest request)
        {
            // The query command computes the summary rows itself from the system it is executed
            // against.
            return this.ExecuteQuery<SupplierInvoiceDueSummary>(new SupplierInvoicePaymentQuery(request));
        }

        private class SupplierInvoicePaymentQuery : QueryCommand<SupplierInvoiceDueSummary>
        {
            FindSupplierInvoicePaymentRequest request;

            public SupplierInvoicePaymentQuery(FindSupplierInvoicePaymentRequest request)
                : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<SupplierInvoiceDueSummary> Find()
            {
                // The inner join yields one row per payment-and-invoice pair and drops payments
                // whose InvoiceId matches no supplier invoice.
                var invoices = (from invPayments in QualetecSystem.InvoicePayments
                                join invoice in QualetecSystem.SupplierInvoices on invPayments.InvoiceId equals invoice.Id
                                select new SupplierInvoiceDueSummary
                                {
                                    // AmountDue adds tax to the subtotal, while InvoiceAmount is
                                    // the subtotal alone, so a subtotal of 100 with tax of 15
                                    // gives 115 and 100. AmountApplied is this one payment's
                                    // amount, whereas PaidAmount comes from the invoice.
                                    Id = invoice.Id,
                                    PaymentId = invPayments.PaymentId,
                                    SupplierId = invoice.SupplierId,
                                    AmountDue = invoice.Subtotal + invoice.TaxTotal,
                                    DueDate = invoice.SupplierInvoiceDueDate,
                                    InvoiceDate = invoice.SupplierInvoiceDate,
                                    InvoiceAmount = invoice.Subtotal,
                                    PaidAmount = invoice.PaidAmount,
                                    InvoiceNumber = invoice.SupplierInvoiceNumber,
                                    InvoiceStatus = invoice.StatusId,
                                    AmountApplied = invPayments.PaymentAmount,
                                });

                return invoices.AsQueryable();
            }

            public override object Execute(object system)
            {
                // The system must be set before Find, which reads both collections from it.
                QualetecSystem = system as Qualetec.DorlaBex.Domain.Collections.DorlaBexSystem;

                var query = Find();

                // An empty payment id returns summaries for every joined payment.
                if (request.PaymentId != System.Guid.Empty)
                {
                    query = query.Where(q => q.PaymentId == request.PaymentId);
                }

                // TotalRows is left unset and Records stays a deferred query.
                var result = new QueryResult<SupplierInvoiceDueSummary>
                {
                    Records = query,
                };

                return result;
            }
        }
    }
}
