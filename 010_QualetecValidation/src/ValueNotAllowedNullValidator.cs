/*
 * Checks that a value of any type is not null, and fails with an ArgumentNullException named after
 * the property.
 */
using System;

namespace Qualetec.Validation
{
    public class ValueNotAllowedNullValidator<T> : IValidation
    {
        private readonly T _value;
        private readonly string _propertyName;

        public ValueNotAllowedNullValidator(T value, string propertyName)
        {
            this._value = value;
            this._propertyName = propertyName;
        }

        public bool IsValid
        {
            get
            {
                // For a non-nullable value type such as int, this comparison is always true, so
                // the check passes.
                return _value != null;
            }
        }

        public Exception Exception
        {
            get { return new ArgumentNullException(this._propertyName); }
        }
    }
}
