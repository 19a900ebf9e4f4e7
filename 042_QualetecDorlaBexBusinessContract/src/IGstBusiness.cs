/*
 * Declares the GST business contract: find, add, update and delete of GST codes, each request
 * mapped to its own response.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IGstBusiness
    {
        FindGstResponse FindGst(FindGstRequest request);
        AddGstResponse AddGst(AddGstRequest request);
        UpdateGstResponse UpdateGst(UpdateGstRequest request);
        DeleteGstResponse DeleteGst(DeleteGstRequest request);
    }
}
