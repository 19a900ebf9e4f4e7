namespace TordeMex
{
    public enum InvoiceType
    {
        None = 0,

        Invoice = 1,

        CreditNote = 2,
        TaxInvoice = Invoice, CustomerInvoice = Invoice, Bill = Invoice, Order = Invoice, Credit = CreditNote, CustomerCreditNote = CreditNote,
        DirectCash = 3
    }
}
