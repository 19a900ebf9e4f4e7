/*
 * Lists invoice payment applications, one row per payment record joined to its invoice, optionally
 * limited to one payment id. Each row carries the invoice totals together with the amount that
 * payment applied. Execute sets the system object before calling Find, which reads the payment and
 * invoice collections from it.
 */
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Linq;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries
{
    public class InvoicePaymentSummaryQuery : QueryCommand<InvoiceDueSummary>
    {
        private FindInvoicePaymentRequest request;
        public InvoicePaymentSummaryQuery(FindInvoicePaymentRequest request) : base(null)
        {
            this.request = request;
        }
        protected override IQueryable<InvoiceDueSummary> Find()
        {
            // Inner join: a payment whose InvoiceId matches no invoice is dropped, and an invoice
            // paid by two payments appears twice with the same Id.
            var q = QualetecSystem.InvoicePayments.Join(QualetecSystem.Invoices, 
                invPayments => invPayments.InvoiceId,
                invoice => invoice.Id,
                (invPayments, invoice) => new InvoiceDueSummary
                        {
                            Id = invoice.Id,
                            PaymentId = invPayments.PaymentId,
                            CustomerId = invoice.CustomerId,
                            InvoiceTo = invoice.InvoiceTo,
                            AmountDue = invoice.Subtotal + invoice.TaxTotal,
                            PaidAmount = invoice.PaidAmount,
                            DueDate = invoice.DueDate, 
                            InvoiceAmount = invoice.Subtotal,
                            InvoiceNumber = invoice.InvoiceNumber,
                            InvoiceStatus= invoice.StatusId,
                            InvoiceType=invoice.InvoiceType,
                            AmountApplied=invPayments.PaymentAmount

                        });
            return q.AsQueryable();
        }

        public override object Execute(object system)
        {
            QualetecSystem = system as DorlaBexSystem;
            var q = Find();
            // An empty PaymentId applies no filter and returns the rows for every payment.
            if (request.PaymentId != Guid.Empty)
            {
                q = q.Where(q1 => q1.PaymentId == request.PaymentId);
            }
            return new QueryResult<InvoiceDueSummary>
            {
                Records = q
            };
        }
    }
}
