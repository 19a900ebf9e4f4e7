/*
 * Declares the custom list business contract: a lookup of list types plus find, add, update and
 * delete of custom lists, each with its own response.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    /// <summary>
    /// List types are only looked up here; add, update and delete apply to lists alone.
    /// </summary>
    public interface ICustomListBusiness
    {
        FindCustomListTypeResponse FindCustomListType(FindCustomListTypeRequest request);
        FindCustomListResponse FindCustomList(FindCustomListRequest request);
        AddCustomListResponse AddCustomList(AddCustomListRequest request);
        UpdateCustomListResponse UpdateCustomList(UpdateCustomListRequest request);
        DeleteCustomListResponse DeleteCustomList(DeleteCustomListRequest request);
    }
}
