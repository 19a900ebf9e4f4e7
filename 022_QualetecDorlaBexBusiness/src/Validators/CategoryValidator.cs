/*
 * Assembles category validations for ValidatorBase: CategoryValidator yields only the
 * duplicate-name check, and UpdateCategoryValidator reuses that same list.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class CategoryValidator : ValidatorBase<ItemCategory>
    {
        protected override IEnumerable<IValidation> GetValidations(ItemCategory obj)
        {
            return new List<IValidation>
            {
                new CategoryDuplicateValidation(obj)

            };
        }
    }

    public class UpdateCategoryValidator : CategoryValidator
    {
        protected override IEnumerable<IValidation> GetValidations(ItemCategory obj)
        {
            // The base builds a List<IValidation>, so the as-cast returns it unchanged and updates
            // run exactly the create checks.
            return base.GetValidations(obj) as List<IValidation>;
        }
    }


}
