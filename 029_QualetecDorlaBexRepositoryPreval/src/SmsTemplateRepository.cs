/*
 * Stores SMS templates in the prevalence engine and searches them by id, by name and by page.
 * Writes are wrapped in SMS template command objects. FindSmsTemplate hands the request to the
 * nested FindSmsTemplateQuery, which applies the filters with LINQ directly against the template
 * collection and returns the page with a total count.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence
{
    using System.Collections.Generic;
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository.Contract;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
    using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Service.Common.Request;

    public class SmsTemplateRepository : PrevalenceRepository<ISMSTemplate>, ISmsTemplateRepository
    {
        public SmsTemplateRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        protected override ICommand CreateInsertCommand(ISMSTemplate obj)
        {
            return new AddSmsTemplateCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(ISMSTemplate obj)
        {
            return new UpdateSmsTemplateCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(ISMSTemplate obj)
        {
            return new DeleteSmsTemplateCommand(obj);
        }

        public override IQueryable<ISMSTemplate> Find()
        {
            return QualetecContext.SmsTemplates.AsQueryable();
        }

        public QueryResult<ISMSTemplate> FindSmsTemplate(FindSmsTemplateRequest request)
        {
            return ExecuteQuery(new FindSmsTemplateQuery(request));
        }

        private System.Linq.Dynamic.Query BuildQuery(FindSmsTemplateRequest request)
        {
            var query = new System.Linq.Dynamic.Query() { Paging = request.Paging };

            var queries = new List<System.Linq.Dynamic.Criteria>();
            if (!request.TemplateId.Equals(System.Guid.Empty))
            {
                queries.Add(new System.Linq.Dynamic.TheCriteria<System.Guid>(System.Linq.Dynamic.Operator.Equal) { Field = "Id", Value = request.TemplateId });
            }

            if (!string.IsNullOrWhiteSpace(request.TemplateName))
            {
                queries.Add(new System.Linq.Dynamic.TheCriteria<string>(System.Linq.Dynamic.Operator.ContainsIgnoreCase) { Field = "TemplateName", Value = request.TemplateName });
            }

            Helper.BuildCriterias(query, queries);

            return query;
        }

        /// <summary>
        /// Query command that keeps the request and applies its filters in Execute rather than
        /// through a dynamic criteria list.
        /// </summary>
        class FindSmsTemplateQuery : QueryCommand<ISMSTemplate>
        {
            FindSmsTemplateRequest request;

            public FindSmsTemplateQuery(FindSmsTemplateRequest request)
                : base(null)
            {
                this.request = request;
            }

            protected override IQueryable<ISMSTemplate> Find()
            {
                return QualetecSystem.SmsTemplates.AsQueryable();
            }

            public override object Execute(object system)
            {
                // The system has to be set before Find, because Find reads the template collection
                // from it.
                QualetecSystem = system as DorlaBexSystem;
                System.Linq.Dynamic.Paging paging = request.Paging;

                int totalRows = 0;

                var query = Find();

                if (request.TemplateId != System.Guid.Empty)
                {
                    // The lambdas capture the request and the query is deferred, so the filters
                    // run only when the result is counted or enumerated.
                    query = query.Where(q => q.Id == request.TemplateId);
                }

                // Blank or whitespace-only names add no filter; otherwise matching is left to
                // Helper.Like.
                if (!string.IsNullOrWhiteSpace(request.TemplateName))
                {
                    query = query.Where(q => Helper.Like(q.TemplateName, request.TemplateName));
                }

                // The total is counted after filtering but before Skip and Take. With 25 matches
                // and Skip 10, Take 10, the result holds matches 11 to 20 and TotalRows is 25.
                // Without paging, TotalRows stays 0 and every match is returned.
                if (paging != null)
                {
                    totalRows = query.Count();
                    query = query.Skip(paging.Skip).Take(paging.Take);
                }

                // Records is handed back as the unevaluated query rather than a materialized list.
                var result = new QueryResult<ISMSTemplate>
                {
                    Records = query,
                    TotalRows = totalRows
                };

                return result;
            }
        }
    }
}
