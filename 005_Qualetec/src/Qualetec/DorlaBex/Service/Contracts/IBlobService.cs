/*
 * Declares four WCF operations, each taking one request message and returning one response.
 * IDocumentService inherits all four.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IBlobService
    {
        /// <summary>
        /// WCF takes each operation name from its method name, so renaming a method changes what
        /// clients call.
        /// </summary>
        [OperationContract]
        FindBlobResponse FindBlob(FindBlobRequest request);

        [OperationContract]
        AddBlobResponse AddBlob(AddBlobRequest request);

        [OperationContract]
        UpdateBlobResponse UpdateBlob(UpdateBlobRequest request);

        [OperationContract]
        DeleteBlobResponse DeleteBlob(DeleteBlobRequest request);
    }
}
