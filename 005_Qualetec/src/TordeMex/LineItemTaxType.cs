/*
 * TaxExclusive takes TaxType.Taxable's value; GstIncluded takes TaxType.Inclusive's.
 */
namespace TordeMex
{
    public enum LineItemTaxType
    {
        TaxExclusive = TaxType.Taxable,
        GstIncluded = TaxType.Inclusive
    }
}
