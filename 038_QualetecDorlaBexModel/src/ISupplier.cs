/*
 * Declares a supplier: code and company name, an Address and three Phone values, email, website,
 * account number and accounting reference, an active flag, and optional links to a contact,
 * payment term and payment method.
 */
using System;
using Qualetec.ComplextType;

namespace Qualetec.DorlaBex.Model
{
    public interface ISupplier : IDomainObject
    {
        string SupplierCode { get; set; }
        string CompanyName { get; set; }
        Address Address { get; set; }
        Phone WorkPhone { get; set; }
        Phone Mobile { get; set; }
        Phone Fax { get; set; }
        string Email { get; set; }
        string WebSite { get; set; }
        /// <summary>
        /// PrimaryContactId, PaymentTermId, PaymentMethodId, SupplierSince and SupplierSpecialist
        /// are nullable, and PaymentMethodId is an int rather than a Guid like PaymentTermId.
        /// </summary>
        Guid? PrimaryContactId { get; set; }
        Guid? PaymentTermId { get; set; }
        int? PaymentMethodId { get; set; }
        string AccountNumber { get; set; }
        bool IsActive { get; set; }
        DateTime? SupplierSince { get; set; }
        int? SupplierSpecialist { get; set; }
        string AccountingReference { get; set; }
    }
}
