/*
 * Defines the work order management search screen, with criteria, a paged grid, events for
 * converting to an invoice and for duplicating, and write-only permission switches.
 */
using System;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.WorkOrder
{
    public interface IManageWorkOrderView : ISearchView
    {
        /// <summary>
        /// These two events match those on IWorkOrderGrid, and each has an Allow switch below.
        /// </summary>
        event EventHandler ConvertToInvoice;
        event EventHandler Duplicate;

        IFindWorkOrderControl FindWorkOrderControl { get; }
        IWorkOrderGrid WorkOrderGrid { get; }

        bool AllowEdit{ set; }
        bool AllowDelete { set; }
        bool AllowConvertToInvoice { set; }
        bool AllowDuplicate { set; }
    }
}
