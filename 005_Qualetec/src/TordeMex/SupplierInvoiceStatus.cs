/*
 * Supplier invoice states; PartiallyPaid is 4, after Voided.
 */
namespace TordeMex
{
    public enum SupplierInvoiceStatus
    {
        None = 0,

        Open = 1,

        Paid = 2, 

        Voided = 3,

        PartiallyPaid = 4
    }

}
