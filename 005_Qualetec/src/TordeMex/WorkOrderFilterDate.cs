/*
 * Which work order date a filter uses: created, updated, work order or due.
 */
namespace TordeMex
{
    public enum WorkOrderFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,

        WorkOrderDate = 2,

        DueDate = 3,
    }

}
