/*
 * Event data holding an invoice, set in the constructor. Invoice has a private setter, so handlers
 * can read it but not replace it.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Common.Events
{
    public class InvoiceLinkedToCustomerEventArgs : EventArgs
    {
        public InvoiceLinkedToCustomerEventArgs(Invoice invoice)
        {
            Invoice = invoice;
        }
        public Invoice Invoice { get; private set; }
    }
}
