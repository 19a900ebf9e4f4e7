/*
 * Describes a customer's contact preferences: a preferred contact type as an int plus one
 * permission flag per channel.
 */
namespace Qualetec.Windows.View.Customer
{
    using Qualetec.Windows.Interfaces;

    public interface IContactMethodControl : IControlDataBinding
    {
        int PreferredContactType { get; set; }

        bool AllowEmail { get; set; }

        bool AllowPhone { get; set; }

        bool AllowMail { get; set; }

        bool AllowBulkEMail { get; set; }

        bool AllowFax { get; set; }

        bool AllowText { get; set; }
    }
}
