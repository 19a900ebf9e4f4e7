/*
 * Which customer date, created or updated, a date filter uses.
 */
namespace TordeMex
{
    public enum CustomerFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,
    }

}
