/*
 * Work order states; ApprovedInProgress shares value 2 with InProgress.
 */
namespace TordeMex
{
    public enum WorkOrderStatus
    {
        None = 0,

        Open = 1,

        InProgress = 2,

        Completed = 3,
        ApprovedInProgress = InProgress
    }

}
