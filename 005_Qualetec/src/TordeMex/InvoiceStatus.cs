namespace TordeMex
{
    public enum InvoiceStatus
    {
        None = 0,

        Open = 1,

        Paid = 2,

        PartiallyPaid = 3,
        New = Open, NotPaid = Open, PartialPaid = PartiallyPaid, PartialPayment = PartiallyPaid, PaidInFull = Paid,
        // a filter value only: void invoices are marked by IsVoid
        Void = 4
        
    }
}
