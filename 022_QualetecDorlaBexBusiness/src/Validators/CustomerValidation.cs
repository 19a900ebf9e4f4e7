/*
 * Lists the customer checks for ValidatorBase: duplicate code, then duplicate name.
 * UpdateCustomerValidation reuses the base list unchanged.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class CustomerValidation : ValidatorBase<Customer>
    {
        protected override IEnumerable<IValidation> GetValidations(Customer obj)
        {
            return new List<IValidation>
            {
                new CustomerCodeDuplicateValidation(obj),
                new CustomerNameDuplicateValidation(obj)
               
            };
        }
    }

    public class UpdateCustomerValidation : CustomerValidation
    {
        protected override IEnumerable<IValidation> GetValidations(Customer obj)
        {
            // The base returns a List<IValidation>, so the as-cast keeps it intact and updates run
            // the same two duplicate checks.
            return base.GetValidations(obj) as List<IValidation>;
        }
    }
}
