/*
 * Which supplier date, created or updated, a filter uses.
 */
namespace TordeMex
{
    public enum SupplierFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,
    }

}
