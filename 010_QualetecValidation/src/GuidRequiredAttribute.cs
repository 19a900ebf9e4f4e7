using System;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.Validation
{
    /// <summary>
    /// provides a required attribute that validates a <see cref="Guid"/> value
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property, AllowMultiple = false)]
    public class GuidRequiredAttribute : RequiredAttribute
    {
        /// <summary>
        /// validates whether the <paramref name="value"/> is of type <see cref="Guid"/> and if it's not empty
        /// </summary>
        /// <param name="value">a value to validate</param>
        /// <returns>true, if the value is valid, otherwise false</returns>
        public override bool IsValid(object value)
        {
            if (value == null) return false;
            if (value.GetType() == typeof (Guid))
            {
                var guidValue = (Guid) value;
                return AllowEmptyStrings && guidValue == Guid.Empty || guidValue != Guid.Empty;
            }
            else
            {
                return base.IsValid(value);
            }
        }
    }
}
