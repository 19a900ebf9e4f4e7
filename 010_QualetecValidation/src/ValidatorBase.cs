/*
 * Subclasses supply the checks for an object, and Validate runs them.
 */
using System.Collections.Generic;

namespace Qualetec.Validation
{
    public abstract class ValidatorBase<T>
    {
        protected ValidatorBase()
        {
        }

        public void Validate(T obj)
        {
            // Checks run in sequence order and stop at the first failure, whose exception is
            // thrown; later checks are never evaluated.
            foreach (var validation in GetValidations(obj))
            {
                if (!validation.IsValid) throw validation.Exception;
            }
        }

        protected abstract IEnumerable<IValidation> GetValidations(T obj);
    }
}
