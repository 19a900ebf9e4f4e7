/*
 * Declares the employee business contract: find, name-summary lookup, add, update and delete, each
 * request mapped to its own response type.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IEmployeeBusiness
    {
        FindEmployeeResponse FindEmployee(FindEmployeeRequest request);
        /// <summary>
        /// Uses the shared FindEntitySummaryNameRequest with an employee-specific method name,
        /// returning FindEntitySummaryNameResponse.
        /// </summary>
        FindEntitySummaryNameResponse FindEmployeeNameSummary(FindEntitySummaryNameRequest request);
        AddEmployeeResponse AddEmployee(AddEmployeeRequest request);
        UpdateEmployeeResponse UpdateEmployee(UpdateEmployeeRequest request);
        DeleteEmployeeResponse DeleteEmployee(DeleteEmployeeRequest request);
    }
}
