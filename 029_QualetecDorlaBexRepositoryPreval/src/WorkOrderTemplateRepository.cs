/*
 * Repository for work order templates. Inserts, updates and deletes become template command
 * objects, and FindWorkOrderTemplate runs a nested query that filters templates by ids, number and
 * description and can page the result. That query reads its collection from the system object
 * passed to Execute, so the object is stored before Find is called. Filters compose lazily and run
 * only when the count is taken or Records is enumerated.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Repository.Contract;
using global::Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using System.Linq.Dynamic;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using System.Linq.Expressions;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain;


namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class WorkOrderTemplateRepository : PrevalenceRepository<IWorkOrderTemplate>, IWorkOrderTemplateRepository
    {
        public WorkOrderTemplateRepository(PrevalenceEngine context)
            : base(context)
        {
        }
        protected override ICommand CreateInsertCommand(IWorkOrderTemplate obj)
        {
            return new AddWorkOrderTemplateCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IWorkOrderTemplate obj)
        {
            return new UpdateWorkOrderTemplateCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IWorkOrderTemplate obj)
        {
            return new DeleteWorkOrderTemplateCommand(obj);
        }

        public override IQueryable<IWorkOrderTemplate> Find()
        {
            return QualetecContext.WorkOrderTemplates.AsQueryable();
        }

        protected override string GetKey()
        {
            return "WorkOrder";
        }

        /// <summary>
        /// Private to this repository and reached only through FindWorkOrderTemplate.
        /// </summary>
        class  FindWorkOrderTemplateQuery : QueryCommand<IWorkOrderTemplate>
        {
    
            private FindWorkOrderTemplateRequest request;
            public FindWorkOrderTemplateQuery(FindWorkOrderTemplateRequest request) : base(null)
            {
                this.request = request;
            }
            protected override IQueryable<IWorkOrderTemplate> Find()
            {
                return QualetecSystem.WorkOrderTemplates.AsQueryable();
            }

            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;
                Paging paging = request.Paging;
                int totalRecords = 0;
                var q = Find();
                // A null or empty id list applies no id filter; otherwise only templates whose Id
                // is in the list remain.
                if (request.WorkOrderIds != null && request.WorkOrderIds.Any())
                {
                    q = q.Where(q1 => request.WorkOrderIds.Contains(q1.Id));
                }
                // A blank or whitespace-only number or description is ignored. When both are set,
                // a template must match both through Helper.Like.
                if (!string.IsNullOrWhiteSpace(request.WorkOrderNumber))
                {
                    q = q.Where(q1 => Helper.Like(q1.WorkOrderNumber, request.WorkOrderNumber));
                }
                if (!string.IsNullOrWhiteSpace(request.WorkOrderDescription))
                {
                    q = q.Where(q1 => Helper.Like(q1.Description, request.WorkOrderDescription));
                }
               
                // TotalRows counts all filtered templates before Skip/Take. For example, 12
                // matches with Skip 10 and Take 10 return the last 2 but report 12. Without
                // paging, TotalRows stays 0.
                if (paging != null)
                {
                    totalRecords = q.Count();
                    q = q.Skip(paging.Skip).Take(paging.Take);
                }
                return new QueryResult<IWorkOrderTemplate>
                {
                    Records = q,
                    TotalRows = totalRecords
                };
            }
        }

        /// <summary>
        /// Wraps the request in the nested query and hands it to ExecuteQuery.
        /// </summary>
        public QueryResult<IWorkOrderTemplate> FindWorkOrderTemplate(FindWorkOrderTemplateRequest request)
        {
            return ExecuteQuery(new FindWorkOrderTemplateQuery(request));
        }
       
    }
}
