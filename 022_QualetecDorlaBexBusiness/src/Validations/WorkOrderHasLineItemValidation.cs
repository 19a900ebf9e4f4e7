/*
 * Requires that a work order id has at least one line item in the repository, matched through the
 * line item's ActionId.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    class WorkOrderHasLineItemValidation : IValidation
    {
        private  Guid workOrderId;

        public WorkOrderHasLineItemValidation(Guid workOrderId)
        {
            // Guid.Empty is refused at construction with ArgumentNullException, so IsValid never
            // runs for an empty id.
            if (workOrderId == Guid.Empty)
            {
                throw new ArgumentNullException("workOrderId");
            }

            this.workOrderId = workOrderId;
        }

        public Exception Exception
        {
            get
            {
                return new Exception("A work order without line item may not be recorded.");
            }
        }


        public bool IsValid
        {
            get
            {
                // The repository is queried again on each read of IsValid.
                return Repositories.LineItemRepository.Find().Where(l => l.ActionId == workOrderId).Any();
            }
        }
    }
}
