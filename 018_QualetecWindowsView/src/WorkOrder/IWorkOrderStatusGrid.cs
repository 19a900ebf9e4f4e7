/*
 * Defines a grid of work order statuses with a SelectAll call and no data-binding interface.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.WorkOrder
{
    public interface IWorkOrderStatusGrid : IGridControl<WorkOrderStatus>
    {
        void SelectAll();
    }
}
