/*
 * The work order status board: every open work order with its customer, registration and status.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.WorkOrder.Controls;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presentation.WorkOrder.Forms
{
    public class WorkOrderStatusForm : SearchForm, ISearchWorkOrderStatusView
    {
        private readonly WorkOrderStatusGrid _grid = new WorkOrderStatusGrid();

        public WorkOrderStatusForm()
        {
            Arrange(null, _grid);
        }

        public IWorkOrderStatusGrid WorkOrderGrid { get { return _grid; } }
    }
}
