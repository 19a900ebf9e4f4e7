/*
 * The work order list of the status board.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presentation.WorkOrder.Controls
{
    public class WorkOrderStatusGrid : GridControl<WorkOrderStatus>, IWorkOrderStatusGrid
    {
        public void SelectAll()
        {
            // Called from another thread, the method runs itself again on the control's UI thread
            // through Invoke, which waits until it finishes. On the UI thread it selects every
            // row.
            if (InvokeRequired) Invoke(new Action(SelectAll));
            else GridResult.SelectAll();
        }
    }
}
