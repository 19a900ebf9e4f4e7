/*
 * Stores notes and answers two kinds of search by handing query command objects to the base
 * class's ExecuteQuery. QueryNoteCommand carries a Query of criteria built from a FindNoteRequest
 * and reads the system's Notes. NoteSummaryQuery skips the Query and filters in its own Execute,
 * joining notes to user credentials to produce NoteSummary rows that include the creator's name.
 * All returns the context's Notes collection directly.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class NoteRepository : PrevalenceRepository<INote>, INoteRepository
    {
        public NoteRepository(PrevalenceEngine context) : base(context){}

        protected override ICommand CreateInsertCommand(INote obj)
        {
            return new AddNoteCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(INote obj)
        {
            return new EditNoteCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(INote obj)
        {
            return new DeleteNoteCommand(obj);
        }

        public override IQueryable<INote> Find()
        {
            throw new NotImplementedException();
        }

        public QueryResult<INote> FindNote(FindNoteRequest request)
        {
            // The request is turned into criteria inside the command's constructor, before
            // ExecuteQuery receives the command.
            return base.ExecuteQuery(new QueryNoteCommand(request));
        }

        public QueryResult<NoteSummary> FindNoteSummary(FindNoteSummaryRequest request)
        {
            return base.ExecuteQuery<NoteSummary>(new NoteSummaryQuery(request));
        }

        public IQueryable<INote> All()
        {
            return this.QualetecContext.Notes.AsQueryable();
        }

        class QueryNoteCommand : QueryCommand<INote>
        {
            public QueryNoteCommand(FindNoteRequest request) : base(BuildQuery(request)) { }

            protected override IQueryable<INote> Find()
            {
                return this.QualetecSystem.Notes.AsQueryable();
            }

            /// <summary>
            /// Criteria are joined by an explicit AndAlso entry, placed only between two criteria.
            /// Setting both OwnerId and NoteId gives [OwnerId, AndAlso, Id]. Setting just one of
            /// them gives only that criterion, and setting neither gives an empty query.
            /// </summary>
            private static Query BuildQuery(FindNoteRequest request)
            {
                Query query = new Query();

                if (request.OwnerId != Guid.Empty)
                {
                    query.AddQuery(new TheCriteria<Guid>()
                    {
                        Field = "OwnerId",
                        Value = request.OwnerId
                    });
                }

                if (request.NoteId != Guid.Empty)
                {
                    if (query.Any())
                    {
                        query.AddQuery(TheCriteria<string>.AndAlso());
                    }

                    query.AddQuery(new TheCriteria<Guid>()
                    {
                        Field = "Id",
                        Value = request.NoteId
                    });
                }
                return query;
            }
        }

        class NoteSummaryQuery : QueryCommand<NoteSummary>
        {
            FindNoteSummaryRequest request;

            /// <summary>
            /// Passes null as the Query because Execute below does its own filtering, and keeps the
            /// request for that purpose.
            /// </summary>
            public NoteSummaryQuery(FindNoteSummaryRequest request) : base(null)
            {
                this.request = request;
            }

            /// <summary>
            /// Casts the system object passed in with as, so an object of a different type leaves
            /// the system null. It then narrows the summaries by OwnerId when that is not
            /// Guid.Empty, and by NoteIds when that list is non-empty. The result sets only
            /// Records.
            /// </summary>
            public override object Execute(object system)
            {
                this.QualetecSystem = system as DorlaBexSystem;
                var records = this.Find();

                if (request.OwnerId != Guid.Empty)
                {
                    records = records.Where(q => q.OwnerId == request.OwnerId);
                }

                if (request.NoteIds != null && request.NoteIds.Any())
                {
                    records = records.Where(q => request.NoteIds.Contains(q.Id));
                }

                return new QueryResult<NoteSummary>() { Records = records };
            }

            /// <summary>
            /// Left join of notes to user credentials, matching CreatedBy to the credential Id.
            /// DefaultIfEmpty keeps a note that has no matching credential and gives it an empty
            /// EnteredBy; otherwise EnteredBy is "First Last". A null DateEntered becomes the
            /// DateTime default.
            /// </summary>
            protected override IQueryable<NoteSummary> Find()
            {
                return (from n in this.QualetecSystem.Notes
                        join un in this.QualetecSystem.UserCredentials on n.CreatedBy equals un.Id into details
                        from detail in details.DefaultIfEmpty()
                        select new NoteSummary()
                        {
                            Id = n.Id,
                            OwnerId = n.OwnerId,
                            DateEntered = n.DateEntered.GetValueOrDefault(),
                            EnteredBy = detail != null ? string.Format("{0} {1}", detail.FirstName, detail.LastName) : string.Empty,
                            Subject = n.Subject
                        }).AsQueryable();
            }
        }
    }
}
