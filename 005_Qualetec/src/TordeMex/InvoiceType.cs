/*
 * Kinds of invoice: standard, credit note or direct cash, with None as zero.
 */
namespace TordeMex
{
    public enum InvoiceType
    {
        None = 0,

        Invoice = 1,

        CreditNote = 2,
        DirectCash = 3
    }
}
