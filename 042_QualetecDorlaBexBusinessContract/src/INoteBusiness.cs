/*
 * Declares note operations: finding notes or note summaries, saving a note and deleting one, each
 * through its own request and response types.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface INoteBusiness
    {
        FindNoteResponse FindNote(FindNoteRequest request);
        FindNoteSummaryResponse FindNoteSummary(FindNoteSummaryRequest request);
        SaveNoteResponse SaveNote(SaveNoteRequest request);
        DeleteNoteResponse DeleteNote(DeleteNoteRequest request);
    }
}
