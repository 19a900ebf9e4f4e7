/*
 * Defines a bindable, paged grid of work order summaries that reports selection changes and
 * convert and duplicate requests.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.WorkOrder
{
    public interface IWorkOrderGrid : IGridControl<WorkOrderSummary>,IControlDataBinding,IPagedControl
    {
        event EventHandler SelectionChanged;
        /// <summary>
        /// These events match those on IManageWorkOrderView, and each is enabled by a write-only
        /// Allow switch below.
        /// </summary>
        event EventHandler ConvertToInvoice;
        event EventHandler Duplicate;

        WorkOrderSummary SelectedWorkOrder { get;}

        bool AllowConvertToInvoice { set; }
        bool AllowDuplicate { set; }
    }
}
