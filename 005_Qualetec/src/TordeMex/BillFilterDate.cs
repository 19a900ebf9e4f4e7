/*
 * Which date on a bill a date filter applies to.
 */
namespace TordeMex
{
    public enum BillFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,

        SupplierInvoiceDate = 2,

        SupplierInvoiceDueDate = 3
    }

}
