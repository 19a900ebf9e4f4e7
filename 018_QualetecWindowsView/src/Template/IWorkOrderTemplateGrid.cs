/*
 * Defines a bindable grid of work order templates that reports selection changes and requests to
 * create a new work order.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Template
{
    public interface IWorkOrderTemplateGrid : IGridControl<WorkOrderTemplate>,IControlDataBinding
    {
        event EventHandler SelectionChanged;

        event EventHandler CreateNewWorkOrder;

        WorkOrderTemplate SelectedWorkOrderTemplate { get;}
        /// <summary>
        /// Write-only switch that enables the create-work-order action.
        /// </summary>
        bool AllowCreateNewWorkOrder { set;}
    }
}
