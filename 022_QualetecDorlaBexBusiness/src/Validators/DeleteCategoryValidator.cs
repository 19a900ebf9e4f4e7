/*
 * Lists the checks for deleting a category, both keyed by its Id: the category must exist, and no
 * product may use it.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class DeleteCategoryValidator:ValidatorBase<ItemCategory>
    {
        protected override IEnumerable<IValidation> GetValidations(ItemCategory obj)
        {
            return 
                new List<IValidation>
                {
                    new CategoryNotFoundValidation(obj.Id),
                    new CategoryUsedValidation(obj.Id)
                };
        }
    }
}
