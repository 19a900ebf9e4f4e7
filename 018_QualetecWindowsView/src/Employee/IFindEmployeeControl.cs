/*
 * Employee search criteria; Search is raised when a lookup should run with them.
 */
namespace Qualetec.Windows.View.Employee
{
    using System;

    public interface IFindEmployeeControl
    {
        event EventHandler Search;

        string EmployeeCode { get; set; }

        string EmployeeName { get; set; }

        bool? IncludeInActive { get; set; }
    }
}
