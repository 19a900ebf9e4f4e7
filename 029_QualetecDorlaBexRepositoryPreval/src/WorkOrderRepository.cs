/*
 * Repository for work orders over a prevalence engine. Inserts, updates and deletes become the
 * matching work order command objects, and reads go through query commands passed to ExecuteQuery.
 * FindWorkOrder uses a nested query that filters by id, while the summary and status lookups hand
 * their requests to separate query classes.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Repository.Contract;
using global::Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common.DTO;


namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class WorkOrderRepository : PrevalenceRepository<IWorkOrder>, IWorkOrderRepository
    {
        public WorkOrderRepository(PrevalenceEngine context)
            : base(context)
        {
        }
        protected override ICommand CreateInsertCommand(IWorkOrder obj)
        {
            return new AddWorkOrderCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IWorkOrder obj)
        {
            return new UpdateWorkOrderCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IWorkOrder obj)
        {
            return new DeleteWorkOrderCommand(obj);
        }

        /// <summary>
        /// Reads through the repository's QualetecContext, whereas the nested query reads from the
        /// system object given to its Execute.
        /// </summary>
        public override IQueryable<IWorkOrder> Find()
        {
            return QualetecContext.WorkOrders.AsQueryable();
        }

        protected override string GetKey()
        {
            return "WorkOrder";
        }

        /// <summary>
        /// Private to this repository and reached only through FindWorkOrder.
        /// </summary>
        class  FindWorkOrderQuery : QueryCommand<IWorkOrder>
        {
    
            private FindWorkOrderRequest request;
            public FindWorkOrderQuery(FindWorkOrderRequest request) : base(null)
            {
                this.request = request;
            }
            protected override IQueryable<IWorkOrder> Find()
            {
                return QualetecSystem.WorkOrders.AsQueryable();
            }

            public override object Execute(object system)
            {
                // Must be set before Find, which reads WorkOrders from it. A system of another
                // type leaves it null.
                QualetecSystem = system as DorlaBexSystem;
                var q = Find();
                // An empty WorkOrderId returns every work order; otherwise only the orders with
                // that id remain.
                if (request.WorkOrderId != Guid.Empty)
                {
                    q = q.Where(q1 => q1.Id == request.WorkOrderId);
                }
      
                return new QueryResult<IWorkOrder>
                {
                    Records = q
                };
            }
        }

        public QueryResult<IWorkOrder> FindWorkOrder(FindWorkOrderRequest request)
        {
            return ExecuteQuery(new FindWorkOrderQuery(request));
        }

        /// <summary>
        /// The summary and status requests are passed unchanged to their query classes, which do
        /// any filtering.
        /// </summary>
        public QueryResult<WorkOrderSummary> FindWorkOrderSummary(FindWorkOrderSummaryRequest request)
        {           
            return ExecuteQuery(new WorkOrderSummaryQuery(request));
        }

        public QueryResult<WorkOrderStatus> FindWorkOrderStatus(FindWorkOrderStatusRequest request)
        {
            return ExecuteQuery(new WorkOrderStatusQuery(request));
        }
       
    }
}
