/*
 * Declares six request-reply WCF operations that IAccountReceivableService inherits. Each
 * operation takes a single request message and returns a single response.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IEmployeeService
    {
        [OperationContract]
        FindEmployeeResponse FindEmployee(FindEmployeeRequest request);

        /// <summary>
        /// Reuses FindEntitySummaryNameRequest and FindEntitySummaryNameResponse, the same message
        /// pair as ICustomerService.FindEntitySummaryName and
        /// IContactService.FindContactNameSummary.
        /// </summary>
        [OperationContract]
        FindEntitySummaryNameResponse FindEmployeeNameSummary(FindEntitySummaryNameRequest request);

        [OperationContract]
        AddEmployeeResponse AddEmployee(AddEmployeeRequest request);

        [OperationContract]
        UpdateEmployeeResponse UpdateEmployee(UpdateEmployeeRequest request);

        [OperationContract]
        FindFinanceSummaryResponse FindFinanceSummary(FindFinanceSummaryRequest request);

        [OperationContract]
        DeleteEmployeeResponse DeleteEmployee(DeleteEmployeeRequest request);
    }
}
