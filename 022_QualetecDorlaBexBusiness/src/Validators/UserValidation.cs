/*
 * Lists the single user credential check: no other credential may already hold the same UserName.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class UserValidation : ValidatorBase<UserCredential>
    {
        protected override IEnumerable<IValidation> GetValidations(UserCredential obj)
        {
            return new List<IValidation>
            {
                
                new UserNameDuplicateValidation(obj)               
            };
        }
    }
}
