using System;

namespace BribeRo.Attributes
{
    /// <summary>
    ///     This attribute is used to represent a string value
    ///     for a value in an enum.
    /// </summary>
    /// <remarks>
    ///     MSDN hyperlink: http://msdn.microsoft.com/en-us/library/system.attribute.aspx
    /// </remarks>
    /// <example>
    /// //BanType enum values
    /// Enum BanType
    /// {
    ///     [EnumDescriptionAttribute(Description = "Full ban, no GST credit for any purchases.")]
    ///     FULL,
    ///     [EnumDescriptionAttribute(Description = "GST credit for any meal purchase.")]
    ///     MEALS_ONLY,
    ///     [EnumDescriptionAttribute(Description = "GST credit for any entertainment purchase.")]
    ///     ENTERTAINMENT_ONLY
    /// }
    /// </example>
    public class EnumDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
    }
}
