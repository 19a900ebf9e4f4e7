using System;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.Validation
{
    /// <summary>
    /// provides a required attribute that validates a <see cref="int"/> value
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property, AllowMultiple = false)]
    public class IntRequiredAttribute : RequiredAttribute
    {
        /// <summary>
        /// can the value have the value 0
        /// </summary>
        public bool AllowZeroValue { get; set; }

        /// <summary>
        /// validates whether the <paramref name="value"/> is of type <see cref="int"/> and if it's greater then 0
        /// </summary>
        /// <param name="value">a value to validate</param>
        /// <returns>true, if the value is valid, otherwise false</returns>
        public override bool IsValid(object value)
        {
            if (value == null) return false;
            if (value.GetType() == typeof(int))
            {
                var intValue = (int)value;
                if (AllowZeroValue && intValue == 0) return true;
                return intValue > 0;
            }
            else
            {
                return base.IsValid(value);
            }
        }
    }
}
