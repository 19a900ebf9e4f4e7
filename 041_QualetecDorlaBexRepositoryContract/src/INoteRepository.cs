/*
 * Declares the note repository contract: two IQueryable roots over INote, a full-entity lookup and
 * a NoteSummary lookup.
 */
using System.Linq;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Contract
{
    public interface INoteRepository : IUnitOfWorkRepository
    {
        IQueryable<INote> Find();
        QueryResult<INote> FindNote(FindNoteRequest request);
        QueryResult<NoteSummary> FindNoteSummary(FindNoteSummaryRequest request);
        /// <summary>
        /// A second query root of the same element type as Find; callers choose between the two.
        /// </summary>
        IQueryable<INote> All();
    }
}
