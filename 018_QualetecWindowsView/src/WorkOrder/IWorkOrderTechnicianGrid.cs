/*
 * Defines a bindable grid of employee jobs that exposes one selected job or several.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.WorkOrder
{
    public interface IWorkOrderTechnicianGrid : IGridControl<EmployeeJob>, IControlDataBinding
    {
       
        EmployeeJob SelectedEmployeeJob { get;}

        EmployeeJob[] SelectedEmployeeJobs { get;}
    }
}
