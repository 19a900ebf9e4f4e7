/*
 * Checks that a supplier payment has a positive Amount and comes with at least one
 * SupplierInvoiceDueSummary to apply it to.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    class SupplierInvoicePaymentValidation : IValidation
    {
        private Payment _payment;
        private SupplierInvoiceDueSummary[] _invoicesDue;
        public SupplierInvoicePaymentValidation(Payment payment, SupplierInvoiceDueSummary[] invoicesDue)
        {
            _payment = payment;
            _invoicesDue = invoicesDue;
        }

        public Exception Exception
        {
            get { return new Exception("Payment should be applied to at least one supplier invoice."); }
        }

        public bool IsValid
        {
            get
            {
                bool isValid = true;

                // The amount is tested first: zero or a negative amount fails without looking at
                // the array, and a positive amount still fails on a null or empty array, e.g.
                // Amount 20 with an empty array returns false.
                isValid = _payment.Amount > 0;
                if (isValid)
                    isValid = (_invoicesDue != null && _invoicesDue.Any());

                return isValid;
            }
        }
    }
}
