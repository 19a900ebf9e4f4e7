/*
 * Stores a link between a work order and a provider purchase order as a serializable prevalence
 * command. It validates the link at construction and refuses a second link for the same pair.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// AddWorkOrderRequestLinkCommand
    /// </summary>
    [Serializable]
    public class AddWorkOrderRequestLinkCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddWorkOrderRequestLinkCommand" /> class.
        /// </summary>
        /// <param name="obj">IWorkOrderRequestLink</param>
        public AddWorkOrderRequestLinkCommand(IWorkOrderRequestLink obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system">Object DorlaBexSystem</param>
        /// <returns>Object</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

            // A duplicate needs both the same WorkOrderId and an equal ProviderPurchaseOrderId.
            // One purchase order may still be linked to other work orders, and one work order to
            // several purchase orders.
            if ((system as DorlaBexSystem).WorkOrderPurchaseOrderLinks.Any(x => x.WorkOrderId == obj.WorkOrderId && x.ProviderPurchaseOrderId.Equals(obj.ProviderPurchaseOrderId)))
            {
                // This DuplicateRecordException comes from the repository Exceptions namespace,
                // whereas the other duplicate checks in these commands throw the one from the
                // service Exceptions namespace.
                throw new DuplicateRecordException("WorkOrderRequestLink");
            }

            dorlaBexSystem.WorkOrderPurchaseOrderLinks.Add(obj);
            return true;
        }

        /// <summary>
        /// Object Variable (IWorkOrderRequestLink)
        /// </summary>
        private IWorkOrderRequestLink obj;
    }
}
