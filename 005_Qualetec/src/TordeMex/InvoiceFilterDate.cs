/*
 * Which invoice date a filter uses: created, updated, invoice or due.
 */
namespace TordeMex
{
    public enum InvoiceFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,

        InvoiceDate = 2,

        DueDate = 3
    }

}
