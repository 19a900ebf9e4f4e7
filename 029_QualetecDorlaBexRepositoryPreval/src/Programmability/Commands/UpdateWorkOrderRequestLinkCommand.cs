/*
 * Updates a stored work order request link as a prevalence command. The link is validated at
 * construction. Execute then reads it from the system's WorkOrderPurchaseOrderLinks collection by
 * Id and passes the incoming and stored links to Helper.Convert. A missing record raises
 * RecordNotFoundException, and no duplicate check is made.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    #region NameSpaces

    using System;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Service.Common.Exceptions;
    using Qualetec.Validation;

    #endregion

    [Serializable]
    public class UpdateWorkOrderRequestLinkCommand : ICommand
    {
        /// <summary>
        /// The field is named after purchase order links but holds an IWorkOrderRequestLink.
        /// </summary>
        private IWorkOrderRequestLink workOrderPurchaseOrderLink;
        public UpdateWorkOrderRequestLinkCommand(IWorkOrderRequestLink workOrderPurchaseOrderLink)
        {
            ValidationHelper.EnsureFieldValid(workOrderPurchaseOrderLink);
            this.workOrderPurchaseOrderLink = workOrderPurchaseOrderLink;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            // The lookup uses the system's WorkOrderPurchaseOrderLinks collection, keyed by the
            // link's Id.
            IWorkOrderRequestLink exist = theSystem.WorkOrderPurchaseOrderLinks[workOrderPurchaseOrderLink.Id];
            if (exist == null)
            {
                throw new RecordNotFoundException("WorkOrderRequestLink");
            }

            Helper.Convert<IWorkOrderRequestLink, IWorkOrderRequestLink>(workOrderPurchaseOrderLink, exist);

            return true;
        }
    }
}
