/*
 * Updates a stored work order as a prevalence command. The work order is validated when the
 * command is built. Execute finds the stored order by Id, throws RecordNotFoundException if there
 * is none, and passes both to Helper.Convert. No uniqueness rule is applied.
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
    public class UpdateWorkOrderCommand : ICommand
    {
        private IWorkOrder workOrder;
        public UpdateWorkOrderCommand(IWorkOrder workOrder)
        {
            // Validation happens only here, so Execute trusts the fields it was given.
            ValidationHelper.EnsureFieldValid(workOrder);
            this.workOrder = workOrder;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            IWorkOrder exist = theSystem.WorkOrders[workOrder.Id];
            if (exist == null)
            {
                throw new RecordNotFoundException("WorkOrder");
            }

            // Returns true once Convert completes; every failure path throws instead.
            Helper.Convert<IWorkOrder, IWorkOrder>(workOrder, exist);

            return true;
        }
    }
}
