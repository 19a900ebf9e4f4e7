namespace TordeMex
{
    public enum Status
    {
        // invoice states that leave an amount due
        Posted = InvoiceStatus.Open,
        Closed = InvoiceStatus.PartiallyPaid
    }
}
