/*
 * Defines enumerations of option values; only MemberType gives each member an EnumDescription
 * attribute holding its name in lowercase.
 */
using BribeRo.Attributes;

namespace BribeRo.Models
{
    public enum DeliveryIncludeOptions
    {
        /// <summary>
        /// Declared order gives implicit values 0 to 3, starting with All.
        /// </summary>
        All, Delivered, Failed, Pending
    }

    public enum OptoutsIncludeOptions
    {
        Only, Omit, Include
    }

    public enum MemberType
    {
        [EnumDescription(Description = "active")]
        Active,
        [EnumDescription(Description = "inactive")]
        Inactive,
        [EnumDescription(Description = "all")]
        All,
        [EnumDescription(Description = "none")]
        None
    }
}
