/*
 * Declares an invoice template with a description, a memo, and a decimal subtotal and tax total.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IInvoiceTemplate : IDomainObject
    {
        string Description { get; set; }
        string Memo { get; set; }
        decimal Subtotal { get; set; }
        decimal TaxTotal { get; set; }
    }
}
