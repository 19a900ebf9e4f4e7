/*
 * Repository for IQuote records over a Bamboo.Prevalence engine. Inserts, updates and deletes are
 * wrapped in quote command objects, which are returned to the base PrevalenceRepository. Lookups
 * run as query objects through ExecuteQuery. FindQuote filters the system's Quotes by id, while
 * FindQuoteSummary passes its request to QuoteSummaryQuery.
 */
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using System;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class QuoteRepository : PrevalenceRepository<IQuote>, IQuoteRepository
    {
        public QuoteRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(IQuote obj)
        {
            return new AddQuoteCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IQuote obj)
        {
            return new UpdateQuoteCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IQuote obj)
        {
            return new DeleteQuoteCommand(obj);
        }

        public override IQueryable<IQuote> Find()
        {
            return QualetecContext.Quotes.AsQueryable();
        }

        protected override string GetKey()
        {
            return "Quote";
        }

        #region Find Quote
        /// <summary>
        /// Passes null to the base because it overrides Execute and filters from its own request
        /// instead of a dynamic Query. As a result, no paging is done and TotalRows is not set.
        /// </summary>
        private class FindQuoteQuery : QueryCommand<IQuote>
        {
            private FindQuoteRequest request;
            public FindQuoteQuery(FindQuoteRequest request) : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<IQuote> Find()
            {
                return QualetecSystem.Quotes.AsQueryable();
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                var queryable = Find();

                // An empty QuoteId means no id filter, so every quote in the system is returned.
                if (request.QuoteId != Guid.Empty)
                {
                    queryable = queryable.Where(q => q.Id == request.QuoteId);
                }
                // Records is left as an unevaluated query, so the filter runs when the caller
                // enumerates it.
                return new QueryResult<IQuote> { Records = queryable };
            }
        }

        public QueryResult<IQuote> FindQuote(FindQuoteRequest request)
        {
            return this.ExecuteQuery(new FindQuoteQuery(request));
        }
        #endregion

        #region Find Quote Summary
        public QueryResult<QuoteSummary> FindQuoteSummary(FindQuoteSummaryRequest request)
        {
            return ExecuteQuery<QuoteSummary>(new QuoteSummaryQuery(request));
        }
        #endregion
    }
}
