/*
 * Serializable link record pairing an invoice id with a payment id and a decimal amount for that
 * pair. Nothing here checks the amount against either side, and both ids stay Guid.Empty until
 * set.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class InvoicePayment : DomainObject, IInvoicePayment
    {
        private Guid _invoiceId;
        private Guid _paymentId;
        private decimal _paymentAmount;

        public Guid InvoiceId
        {
            get { return _invoiceId; }
            set { _invoiceId = value; }
        }

        public Guid PaymentId
        {
            get { return _paymentId; }
            set { _paymentId = value; }
        }
        
        public decimal PaymentAmount
        {
            get { return _paymentAmount; }
            set{ _paymentAmount = value;}
        }
    }
}
