/*
 * Stores and searches email templates in the prevalence system. Inserts, updates and deletes
 * become Add, Update and Delete email-template commands for the base repository. FindEmailTemplate
 * runs a private query command whose Execute filters the system's templates by id and by a Like
 * match on name. It then optionally pages the result and reports the count taken before paging.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Domain;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class EmailTemplateRepository : PrevalenceRepository<IEmailTemplate>, IEmailTemplateRepository
    {
        public EmailTemplateRepository(Bamboo.Prevalence.PrevalenceEngine context)
            : base(context)
        {
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IEmailTemplate obj)
        {
            return new AddEmailTemplateCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IEmailTemplate obj)
        {
            return new UpdateEmailTemplateCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IEmailTemplate obj)
        {
            return new DeleteEmailTemplateCommand(obj);
        }

        public override IQueryable<IEmailTemplate> Find()
        {
            return QualetecContext.EmailTemplates.AsQueryable();
        }

        public QueryResult<IEmailTemplate> FindEmailTemplate(Service.Common.Request.FindEmailTemplateRequest request)
        {
            return ExecuteQuery(new EmailTemplateQueryCommand(request));
        }

        /// <summary>
        /// Filters in its own Execute, so the base class receives a null Query.
        /// </summary>
        private class EmailTemplateQueryCommand : QueryCommand<IEmailTemplate>
        {
            private FindEmailTemplateRequest request;

            public EmailTemplateQueryCommand(FindEmailTemplateRequest request)
                : base(null)
            {
                // Rejected up front because Execute reads request.Paging and the filter fields
                // without checking for null.
                if (request == null)
                    throw new ArgumentNullException("request");
                this.request = request;
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;
                var paging = request.Paging;
                int totalRow = 0;

                var list = Find();

                // Guid.Empty means no id filter; any other value keeps only the templates whose Id
                // equals it.
                if (request.TemplateId != Guid.Empty)
                {
                    list = list.Where(q => q.Id.Equals(request.TemplateId));
                }

                // A null, empty or whitespace-only name skips the name filter; otherwise names are
                // matched with the Like extension rather than by equality.
                if (!string.IsNullOrWhiteSpace(request.TemplateName))
                {
                    list = list.Where(q => q.TemplateName.Like(request.TemplateName));
                }

                // TotalRows is counted before Skip/Take, so it is the number of matches across all
                // pages. Without paging it remains 0 and every match is returned.
                if (paging != null)
                {
                    totalRow = list.Count();

                    list = list
                    .Skip(paging.Skip)
                    .Take(paging.Take);
                }

                var result = new QueryResult<IEmailTemplate>()
                {
                    Records = list,
                    TotalRows = totalRow
                };

                return result;
            }

            protected override IQueryable<IEmailTemplate> Find()
            {
                return QualetecSystem.EmailTemplates.AsQueryable();
            }
        }
    }
}
