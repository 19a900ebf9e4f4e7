/*
 * Describes the main customer editor holding code, name, email, four phone numbers, physical and
 * postal addresses, website and an optional primary contact id.
 */
namespace Qualetec.Windows.View.Customer
{
    using Qualetec.ComplextType;

    using Qualetec.Windows.Interfaces;
    using System;

    public interface ICustomerControl : IControlDataBinding
    {
        string CustomerCode { get; set; }

        string CustomerName { get; set; }

        string Email { get; set; }

        Phone Fax { get; set; }

        Phone Mobile { get; set; }

        Phone PhoneHome { get; set; }

        Phone PhoneWork { get; set; }
        
        Address PhysicalAddress { get; set; }

        Address PostalAddress { get; set; }

        Guid? PrimaryContactId { get; set; }
        
        string Website { get; set; }

        bool IsActive { get; set; }

        /// <summary>
        /// The write-only flags from here down let the owner set which fields are mandatory or
        /// editable without reading them back.
        /// </summary>
        bool CustomerCodeMandatory { set; }

        bool AddressRequired { set; }

        bool AllowEditPrimaryContact { set; }

        bool EmailAddressMandatory { set; }

        bool MobileNumberMandatory { set; }

        /// <summary>
        /// Id can only be set, handing the editor the customer's identity without exposing it for
        /// reading.
        /// </summary>
        Guid Id { set; }

        void Setup();

        void InitialFocus();
    }
}
