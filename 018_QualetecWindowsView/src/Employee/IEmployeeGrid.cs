/*
 * Describes a bindable employee grid exposing both a single selected employee and an array of
 * every selected one.
 */
namespace Qualetec.Windows.View.Employee
{
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Controls;

    public interface IEmployeeGrid : IGridControl<Employee>, IControlDataBinding
    {
        Employee SelectedEmployee { get; }

        Employee[] SelectedEmployees { get; }
    }
}
