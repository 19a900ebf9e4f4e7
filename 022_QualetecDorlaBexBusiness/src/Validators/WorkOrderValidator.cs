/*
 * Validates a work order id; WorkOrderHasLineItemValidation throws for Guid.Empty while the list
 * is built.
 */
using System;
using System.Collections.Generic;
using Qualetec.Validation;
using Qualetec.DorlaBex.Business.Validations;

namespace Qualetec.DorlaBex.Business.Validators
{
    class WorkOrderValidator : ValidatorBase<Guid>
    {
        protected override IEnumerable<IValidation> GetValidations(Guid workOrderId)
        {
            return new List<IValidation>
            {
                new WorkOrderHasLineItemValidation(workOrderId)
            };
        }
    }
}
