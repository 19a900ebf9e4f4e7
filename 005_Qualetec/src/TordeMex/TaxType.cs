/*
 * Tax treatment of a line; line calculation rewrites Default to Taxable.
 */
namespace TordeMex
{
    public enum TaxType
    {
        Default = 0,

        None = 1,

        Taxable = 2,

        Inclusive = 3
    }
}
