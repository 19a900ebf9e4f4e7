/*
 * Exempt takes TaxType.None's value; Inclusive takes TaxType.Inclusive's.
 */
namespace TordeMex
{
    public enum TaxTypes
    {
        Exempt = TaxType.None,
        Inclusive = TaxType.Inclusive
    }
}
