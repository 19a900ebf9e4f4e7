/*
 * Open and Completed take WorkOrderStatus's values of the same names.
 */
namespace TordeMex
{
    public enum ItemStatus
    {
        Open = WorkOrderStatus.Open,
        Completed = WorkOrderStatus.Completed
    }
}
