/*
 * The customer's billing terms: credit limit and hold, payment term, payment method and pricing
 * level. Setup loads the payment terms from the server.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Controls
{
    public class BillingInfoControl : FieldControl, IBillingInfoControl
    {
        private readonly NumericUpDown _limit;
        private readonly CheckBox _hold;
        private readonly ComboBox _term, _method, _pricing;

        public BillingInfoControl()
        {
            _limit = Number("Credit limit");
            _hold = Check("Credit on hold");
            // Created with no items. It shows PaymentTermName and returns Id as the value, and it
            // is filled only by Setup.
            _term = Combo("Payment term", null, "PaymentTermName", "Id");
            // The items come from the PaymentMethod enumeration.
            _method = Combo("Payment method", EnumItems(typeof(TordeMex.PaymentMethod)));
            // The level is the position in this array, counted from 1, so the order of the names
            // matters.
            _pricing = Combo("Pricing level", new[] { "Basic", "Retailer", "Premium", "Ultimate" });
        }

        public decimal CreditLimit { get { return _limit.Value; } set { _limit.Value = value; } }
        public bool CreditOnHold { get { return _hold.Checked; } set { _hold.Checked = value; } }
        /// <summary>
        /// A missing or non-Guid selection reads as null. Writing null selects Guid.Empty instead.
        /// </summary>
        public Guid? PaymentTermId { get { return _term.SelectedValue as Guid?; } set { _term.SelectedValue = (object)value ?? Guid.Empty; } }
        /// <summary>
        /// Reads null when no int is selected; writing null selects 0.
        /// </summary>
        public int? PaymentMethodId { get { return _method.SelectedValue as int?; } set { _method.SelectedValue = (object)value ?? 0; } }

        public int? DefaultPricingLevel
        {
            // Index to level: Retailer at index 1 reads as 2, and no selection reads as null.
            // Writing 3 selects Premium and null clears the box. A value of 0 gives index -2,
            // which ComboBox rejects.
            get { return _pricing.SelectedIndex < 0 ? (int?)null : _pricing.SelectedIndex + 1; }
            set { _pricing.SelectedIndex = value.HasValue ? value.Value - 1 : -1; }
        }

        /// <summary>
        /// Run this before PaymentTermId is assigned, since a term can only be selected once the
        /// list is loaded.
        /// </summary>
        public void Setup()
        {
            BeginDataBinding();   // the terms listed here are not the user's change
            var response = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest());
            // A failed response leaves the term list empty and shows no message.
            if (response.Success) _term.DataSource = response.PaymentTerms;
            EndDataBinding();
        }
    }
}
