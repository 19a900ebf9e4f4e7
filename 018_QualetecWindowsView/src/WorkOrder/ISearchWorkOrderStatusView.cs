/*
 * Defines a search screen over a grid of work order statuses.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.WorkOrder
{
    public interface ISearchWorkOrderStatusView :ISearchView
    {
        IWorkOrderStatusGrid WorkOrderGrid { get;}
    }
}
