/*
 * Combines the blob and note contracts with four operations of its own into one WCF contract.
 * IAccountReceivableService also inherits INoteService, so the note operations appear in both
 * contracts.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IDocumentService : IBlobService, INoteService
    {
        [OperationContract]
        FindDocumentSummaryResponse FindDocumentSummary(FindDocumentSummaryRequest request);

        [OperationContract]
        FindPhotoResponse FindPhoto(FindPhotoRequest request);

        [OperationContract]
        SavePhotoResponse SavePhoto(SavePhotoRequest request);

        [OperationContract]
        DeletePhotoResponse DeletePhoto(DeletePhotoRequest request);
    }
}
