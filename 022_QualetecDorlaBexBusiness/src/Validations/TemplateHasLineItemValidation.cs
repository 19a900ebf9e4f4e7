/*
 * Requires that a template id has at least one line item in the repository, matched through the
 * line item's ActionId.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    public class TemplateHasLineItemValidation : IValidation
    {
        private  Guid templateId;

        public TemplateHasLineItemValidation(Guid templateId)
        {
            // Guid.Empty is refused at construction with ArgumentNullException, so IsValid never
            // runs for an empty id.
            if (templateId == Guid.Empty)
            {
                throw new ArgumentNullException("templateId");
            }

            this.templateId = templateId;
        }

        public Exception Exception
        {
            get
            {
                return new Exception("A template without line item may not be recorded.");
            }
        }


        public bool IsValid
        {
            get
            {
                // The repository is queried again on each read of IsValid.
                return Repositories.LineItemRepository.Find().Where(l => l.ActionId == templateId).Any();
            }
        }
    }
}
