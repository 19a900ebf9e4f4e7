/*
 * Repository for IQuoteTemplate records over a prevalence engine. Insert, update and delete map to
 * quote-template command objects. FindQuoteTemplate runs a nested query object that narrows the
 * system's QuoteTemplates by an optional id list, quote number and description, then pages the
 * result when paging is requested.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Linq;
using System.Linq.Dynamic;
using TordeMex;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class QuoteTemplateRepository : PrevalenceRepository<IQuoteTemplate>, IQuoteTemplateRepository
    {
        public QuoteTemplateRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(IQuoteTemplate obj)
        {
            return new AddQuoteTemplateCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IQuoteTemplate obj)
        {
            return new UpdateQuoteTemplateCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IQuoteTemplate obj)
        {
            return new DeleteQuoteTemplateCommand(obj);
        }

        public override IQueryable<IQuoteTemplate> Find()
        {
            return QualetecContext.QuoteTemplates.AsQueryable();
        }

        protected override string GetKey()
        {
            return "Quote";
        }

        #region Find Template

        /// <summary>
        /// The base gets null because Execute is overridden, and the filters come from the request
        /// instead.
        /// </summary>
        private class FindQuoteTemplateQuery : QueryCommand<IQuoteTemplate>
        {
            private FindQuoteTemplateRequest request;
            public FindQuoteTemplateQuery(FindQuoteTemplateRequest request) : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<IQuoteTemplate> Find()
            {
                return QualetecSystem.QuoteTemplates.AsQueryable();
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                var paging = request.Paging;
                int total = 0;

                IQueryable<IQuoteTemplate> queryable = Find();

                // Each filter applies only when its request value is present, and the filters
                // combine with AND. A request with none of them set returns all templates.
                if (request.QuoteIds != null && request.QuoteIds.Any())
                {
                    queryable = queryable.Where(q => request.QuoteIds.Contains(q.Id));
                }

                if (!string.IsNullOrWhiteSpace(request.QuoteNumber))
                {
                    // Matching is delegated to Helper.Like, with the request's QuoteNumber as the
                    // pattern. The description filter below works the same way.
                    queryable = queryable.Where(q => Helper.Like(q.QuoteNumber, request.QuoteNumber));
                }

                if (!string.IsNullOrWhiteSpace(request.QuoteDescription))
                {
                    queryable = queryable.Where(q => Helper.Like(q.Description, request.QuoteDescription));
                }

                if (paging != null)
                {
                    // Counted after the filters but before Skip and Take, so TotalRows is the full
                    // match count. It stays 0 when no paging is requested.
                    total = queryable.Count();
                    queryable = queryable.Skip(paging.Skip).Take(paging.Take);
                }

                // Records stays an unevaluated query, so the filters and the page run when the
                // caller enumerates it.
                return new QueryResult<IQuoteTemplate> { Records = queryable, TotalRows = total };
            }
        }

        public QueryResult<IQuoteTemplate> FindQuoteTemplate(FindQuoteTemplateRequest request)
        {
            return this.ExecuteQuery(new FindQuoteTemplateQuery(request));
        }
        #endregion
    }
}
