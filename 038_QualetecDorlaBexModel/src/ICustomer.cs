/*
 * Customer record: code and name, contact numbers and addresses, credit settings, payment terms,
 * per-channel contact permissions and an accounting reference.
 */
using System;
using Qualetec.ComplextType;

namespace Qualetec.DorlaBex.Model
{
    public interface ICustomer : IDomainObject
    {
        string CustomerCode { get; set; }
        string CustomerName { get; set; }
        bool IsCompany { get; set; }
        Phone PhoneWork { get; set; }
        Phone Mobile { get; set; }
        Phone PhoneHome { get; set; }
        Phone Fax { get; set; }
        string Email { get; set; }
        Address PhysicalAddress { get; set; }
        Address PostalAddress { get; set; }
        bool CreditHold { get; set; }
        /// <summary>
        /// Nullable, so a customer may have no primary contact set.
        /// </summary>
        Guid? PrimaryContactId { get; set; }
        string Website { get; set; }
        decimal CreditLimit { get; set; }
        /// <summary>
        /// Payment term is a Guid and payment method an int, both nullable, so either may be left
        /// unset.
        /// </summary>
        Guid? PaymentTermId { get; set; }
        int? PaymentMethodId { get; set; }
        int PreferredContactType { get; set; }
        bool AllowEmail { get; set; }
        bool AllowPhone { get; set; }
        bool AllowMail { get; set; }
        bool AllowBulkEMail { get; set; }
        bool AllowFax { get; set; }
        bool AllowText { get; set; }
        bool IsActive { get; set; }
        string AccountingReference { get; set; }
        /// <summary>
        /// Nullable, so no default pricing level may be set.
        /// </summary>
        int? DefaultPricingLevel { get; set; }
    }
}
