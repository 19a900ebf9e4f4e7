/*
 * Declares five request-reply WCF operations named Find, Add, Update and Delete, which
 * IAccountReceivableService inherits.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IContactService
    {
        [OperationContract]
        FindContactResponse FindContact(FindContactRequest request);

        /// <summary>
        /// Exposed as FindContactNameSummary, yet it uses FindEntitySummaryNameRequest and
        /// FindEntitySummaryNameResponse. ICustomerService.FindEntitySummaryName and
        /// IEmployeeService.FindEmployeeNameSummary use the same pair, so a change to those types
        /// reaches all three operations.
        /// </summary>
        [OperationContract]
        FindEntitySummaryNameResponse FindContactNameSummary(FindEntitySummaryNameRequest request);

        [OperationContract]
        AddContactResponse AddContact(AddContactRequest request);

        [OperationContract]
        UpdateContactResponse UpdateContact(UpdateContactRequest request);

        [OperationContract]
        DeleteContactResponse DeleteContact(DeleteContactRequest request);
    }
}
