/*
 * Declares the customer defaults a preference setting control exposes: a payment term and a
 * payment method, a stop-on-credit flag, and which contact fields are required.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Windows.View.Preference {
    public interface ICustomerPreferenceSettingControl : IPreferenceSettingControl {
        Guid DefaultPaymentTermId { get; set; }
        Int32 DefaultPaymentMethodId { get; set; }
        bool StopOnCredit { get; set; }
        bool AddressRequired { get; set; }
        bool EmailAddressRequired { get; set; }
        bool MobileNumberRequired { get; set; }
    }
}
