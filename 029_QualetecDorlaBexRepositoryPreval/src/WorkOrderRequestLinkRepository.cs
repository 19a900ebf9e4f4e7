/*
 * Repository for work order request links, backed by the WorkOrderPurchaseOrderLinks collection of
 * the prevalence context. Links can be added and updated through commands but cannot be deleted.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Repository.Contract;
using global::Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class WorkOrderRequestLinkRepository : PrevalenceRepository<IWorkOrderRequestLink>, IWorkOrderRequestLinkRepository
    {
        public WorkOrderRequestLinkRepository(PrevalenceEngine context)
            : base(context)
        {
        }

        /// <summary>
        /// Returns the same unfiltered query as Find.
        /// </summary>
        public IQueryable<IWorkOrderRequestLink> All()
        {
            return Find();
        }

        public override IQueryable<IWorkOrderRequestLink> Find()
        {
            return QualetecContext.WorkOrderPurchaseOrderLinks.AsQueryable();
        }

        /// <summary>
        /// Deleting a link through this repository throws NotSupportedException instead of building
        /// a command.
        /// </summary>
        protected override ICommand CreateDeleteCommand(IWorkOrderRequestLink obj)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Inserts and updates each wrap the link in their own command object.
        /// </summary>
        protected override ICommand CreateInsertCommand(IWorkOrderRequestLink obj)
        {
            return new AddWorkOrderRequestLinkCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IWorkOrderRequestLink obj)
        {
            return new UpdateWorkOrderRequestLinkCommand(obj);
        }
    }
}
