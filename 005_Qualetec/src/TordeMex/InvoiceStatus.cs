namespace TordeMex
{
    public enum InvoiceStatus
    {
        None = 0,

        Open = 1,

        Paid = 2,

        PartiallyPaid = 3
        
    }
}
