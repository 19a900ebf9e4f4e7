/*
 * Checks that a string holds something other than whitespace, and reports failure as an
 * ArgumentNullException named after the property.
 */
using System;

namespace Qualetec.Validation
{
    public class ValueNotAllowedNullOrEmptyValidator : IValidation
    {
        private readonly string _value;
        private readonly string _propertyName;

        public ValueNotAllowedNullOrEmptyValidator(string value, string propertyName)
        {
            this._value = value;
            this._propertyName = propertyName;
        }

        public bool IsValid
        {
            get
            {
                // Null, "" and whitespace-only strings such as "  " all fail.
                return !string.IsNullOrWhiteSpace(this._value);
            }
        }

        public Exception Exception
        {
            // A new exception is built on every read, even when the check passes.
            get { return new ArgumentNullException(this._propertyName); }
        }
    }
}
