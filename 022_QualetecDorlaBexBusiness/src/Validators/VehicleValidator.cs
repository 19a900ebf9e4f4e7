/*
 * Lists the single vehicle check: no other vehicle may hold the same registration number, ignoring
 * case.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class VehicleValidator : ValidatorBase<Vehicle>
    {
        protected override IEnumerable<IValidation> GetValidations(Vehicle obj)
        {
            return new List<IValidation>
            {
                new VehicleRegNumberDuplicateValidation(obj)               
            };
        }
    }
}
