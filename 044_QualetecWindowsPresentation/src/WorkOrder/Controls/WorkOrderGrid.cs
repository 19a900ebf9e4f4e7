/*
 * The work order list of the manage screen.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presentation.WorkOrder.Controls
{
    public class WorkOrderGrid : GridControl<WorkOrderSummary>, IWorkOrderGrid
    {
        public WorkOrderGrid()
        {
            // The inner grid's SelectionChanged is passed on with this control as the sender, so
            // subscribers get the WorkOrderGrid rather than its inner grid.
            GridResult.SelectionChanged += (s, e) => { if (SelectionChanged != null) SelectionChanged(this, e); };
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ConvertToInvoice;
        public event EventHandler Duplicate;

        /// <summary>
        /// SelectedWorkOrder gives the base grid's current item.
        /// </summary>
        public WorkOrderSummary SelectedWorkOrder { get { return Selected; } }
        public bool AllowConvertToInvoice { set { } }
        public bool AllowDuplicate { set { } }
    }
}
