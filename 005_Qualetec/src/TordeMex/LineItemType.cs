/*
 * Documents a line can belong to; sale-side types are priced from UnitSell and the others from
 * UnitCost.
 */
namespace TordeMex
{
    public enum LineItemType
    {
        None = 0,

        Quote = 1,

        WorkOrder = 2,

        PurchaseOrder = 3,

        Invoice = 4,

        SupplierInvoice = 5,

        QuoteTemplate = 6,

        WorkOrderTemplate = 7,

        InvoiceTemplate = 8
    }

}
