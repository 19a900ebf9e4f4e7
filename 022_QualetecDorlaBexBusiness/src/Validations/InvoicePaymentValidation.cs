/*
 * Checks that a payment has a positive Amount and comes with at least one InvoiceDueSummary to
 * apply it to.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    class InvoicePaymentValidation : IValidation
    {
        private Payment _payment;
        private InvoiceDueSummary[] _invoicesDue;
        public InvoicePaymentValidation(Payment payment, InvoiceDueSummary[] invoicesDue)
        {
            _payment = payment;
            _invoicesDue = invoicesDue;
        }

        public Exception Exception
        {
            get { return new Exception("Payment should be applied to at least one invoice."); }
        }

        public bool IsValid
        {
            get
            {
                bool isValid = true;

                // The amount is tested first: zero or a negative amount fails without looking at
                // the array, and a positive amount still fails on a null or empty array, e.g.
                // Amount 50 with no invoices returns false.
                isValid = _payment.Amount > 0;
                if (isValid)
                    isValid = (_invoicesDue != null && _invoicesDue.Any());

                return isValid;
            }
        }
    }
}
