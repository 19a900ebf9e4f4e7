/*
 * Registers the supplier payment form with the form-holder base under a fixed GUID and the display
 * name "Supplier Payment".
 */
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.PaySupplierInvoice
{
    public class PaySupplierInvoiceFormHolder : FormHolder
    {
        public PaySupplierInvoiceFormHolder()
            : base(Guid.Parse("c4fbc6f4-3732-4844-aac5-40bffe792c3f"))
        {
            this.FormName = "Supplier Payment";
        }
    }
}
