/*
 * Declares five request-reply WCF operations for custom lists and custom list types.
 * ICompanyService inherits this contract, so each operation is also part of that contract.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface ICustomListService
    {
        /// <summary>
        /// FindCustomListType has its own request and response pair, separate from FindCustomList.
        /// </summary>
        [OperationContract]
        FindCustomListTypeResponse FindCustomListType(FindCustomListTypeRequest request);

        [OperationContract]
        FindCustomListResponse FindCustomList(FindCustomListRequest request);

        [OperationContract]
        AddCustomListResponse AddCustomList(AddCustomListRequest request);

        [OperationContract]
        UpdateCustomListResponse UpdateCustomList(UpdateCustomListRequest request);

        [OperationContract]
        DeleteCustomListResponse DeleteCustomList(DeleteCustomListRequest request);
    }
}
