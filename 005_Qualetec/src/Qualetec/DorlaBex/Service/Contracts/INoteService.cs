/*
 * Declares four WCF operations. IAccountReceivableService and IDocumentService both inherit this
 * contract, so the same note operations are part of each.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface INoteService
    {
        [OperationContract]
        FindNoteResponse FindNote(FindNoteRequest request);

        [OperationContract]
        FindNoteSummaryResponse FindNoteSummary(FindNoteSummaryRequest request);

        /// <summary>
        /// SaveNote is the only write operation apart from DeleteNote; there is no separate add and
        /// update pair.
        /// </summary>
        [OperationContract]
        SaveNoteResponse SaveNote(SaveNoteRequest request);

        [OperationContract]
        DeleteNoteResponse DeleteNote(DeleteNoteRequest request);
    }
}
