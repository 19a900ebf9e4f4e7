/*
 * Declares the data-bound supplier detail panel. Id is setter-only, contact details use the
 * Address and Phone complex types, primary contact, start date and specialist are nullable, and
 * setter-only switches govern primary contact editing and whether an address is required.
 */
using System;
using Qualetec.Windows.Interfaces;
using Qualetec.ComplextType;

namespace Qualetec.Windows.View.Supplier
{
    public interface ISupplierControl : IControlDataBinding
    {
        Guid Id { set; }

        string SupplierCode { get; set; }

        string CompanyName { get; set; }

        Address Address { get; set; }

        Phone WorkPhone { get; set; }

        Phone Mobile { get; set; }

        Phone Fax { get; set; }

        string Email { get; set; }

        string WebSite { get; set; }

        Nullable<Guid> PrimaryContactId { get; set; }

        string AccountNumber { get; set; }

        bool IsActive { get; set; }

        Nullable<DateTime> SupplierSince { get; set; }

        bool AllowEditPrimaryContact { set; }

        bool AddressRequired { set; }

        void Setup();

        void InitialFocus();
        Nullable<int> SupplierSpecialist { get; set; }
    }
}
