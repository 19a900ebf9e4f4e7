/*
 * Lists the single employee check: no other employee may share both the first and last name.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class EmployeeValidator : ValidatorBase<Employee>
    {
        protected override IEnumerable<IValidation> GetValidations(Employee obj)
        {
            return new List<IValidation>
            {
                
                new EmployeeNameDuplicateValidation(obj)               
            };
        }
    }
}
