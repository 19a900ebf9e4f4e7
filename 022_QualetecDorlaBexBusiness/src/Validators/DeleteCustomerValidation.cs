/*
 * Lists the single check for deleting a customer: its Id must resolve to an existing customer
 * record.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class DeleteCustomerValidation : ValidatorBase<Customer>
    {
        protected override IEnumerable<IValidation> GetValidations(Customer obj)
        {
            return new List<IValidation>
            {
                new CustomerNotFoundValidation(obj.Id)
            };
        }
    }
}
