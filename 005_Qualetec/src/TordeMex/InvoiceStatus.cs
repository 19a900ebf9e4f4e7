namespace TordeMex
{
    public enum InvoiceStatus
    {
        None = 0,

        Open = 1,

        Paid = 2,

        PartiallyPaid = 3,
        // a filter value only: void invoices are marked by IsVoid
        Void = 4
        
    }
}
