/*
 * Identifies the Aged Payables form to the form holder base by a fixed GUID and display name.
 */
using System;

namespace Qualetec.Windows.Manager.SupplierInvoice
{
    public class SupplierInvoiceStatmentHolder : FormHolder
    {
        public SupplierInvoiceStatmentHolder()
            : base(Guid.Parse("B38746E3-89D3-4C2A-9A94-C127007787B0"))
        {
            base.FormName = "Aged Payables";
        }
    }
}
