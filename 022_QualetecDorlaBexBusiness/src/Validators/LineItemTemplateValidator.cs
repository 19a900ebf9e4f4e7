/*
 * Validates a template id; TemplateHasLineItemValidation throws for Guid.Empty, so an empty id
 * fails while the list is built.
 */
using System;
using System.Collections.Generic;
using Qualetec.Validation;
using Qualetec.DorlaBex.Business.Validations;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class LineItemTemplateValidator : ValidatorBase<Guid>
    {
        protected override IEnumerable<IValidation> GetValidations(Guid templateId)
        {
            return new List<IValidation>
            {
                new TemplateHasLineItemValidation(templateId)
            };
        }
    }
}
