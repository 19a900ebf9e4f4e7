/*
 * Kinds of entity, from Company to InsuranceCompany, with None as zero.
 */
namespace TordeMex
{
    public enum EntityType
    {
        None = 0,

        Company = 1,

        Customer = 2,

        Supplier = 3,
        InsuranceCompany = 4
    }

}
