/*
 * Declares the blob business contract: find, add, save and delete operations on blobs, each
 * mapping one request type to its own response.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IBlobBusiness
    {
        FindBlobResponse FindBlob(FindBlobRequest request);
        AddBlobResponse AddBlob(AddBlobRequest request);
        /// <summary>
        /// Named SaveBlob, but takes an UpdateBlobRequest and returns an UpdateBlobResponse.
        /// </summary>
        UpdateBlobResponse SaveBlob(UpdateBlobRequest request);
        DeleteBlobResponse DeleteBlob(DeleteBlobRequest request);
    }
}
