/*
 * Turns an enum value into display text by reading the EnumDescriptionAttribute on its declared
 * field through reflection, and falls back to the member name when no attribute is present.
 */
using System;
using System.Reflection;
using BribeRo.Attributes;

namespace BribeRo.Helpers
{
    public static class EnumUtility
    {
        /// <summary>
        /// Gets the enum description.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetEnumDescription(Enum value)
        {
            // The value must be non-null and name one declared member, because GetField looks the
            // field up by the text ToString returns.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            EnumDescriptionAttribute[] attributes =
                (EnumDescriptionAttribute[])fi.GetCustomAttributes(
                typeof(EnumDescriptionAttribute), false);
            
            // A member marked with Description "Paid" returns "Paid"; an unmarked member Pending
            // returns "Pending".
            if (attributes != null && attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            return value.ToString();
        }

    }
}
