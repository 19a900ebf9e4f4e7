/*
 * Add/edit customer: details, billing, contact method and finance summary, one tab each.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Customer.Controls;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Forms
{
    /// <summary>
    /// Names CustomerFormBuilder as this form's builder; that builder returns FindCustomerForm
    /// instead whenever the request is a search or a select.
    /// </summary>
    [AutoFormSettings(Title = "Customer", FormBuilder = typeof(CustomerFormBuilder))]
    public class CustomerForm : ModeForm, ICustomerView
    {
        private readonly CustomerControl _customer;
        private readonly BillingInfoControl _billing;
        private readonly ContactMethodControl _contactMethod;
        private readonly FinanceSummaryControl _finance;

        /// <summary>
        /// Each control is created once and passed to Part with its caption; the field keeps what
        /// Part returns, which the view properties below expose.
        /// </summary>
        public CustomerForm()
        {
            _customer = Part("Customer", new CustomerControl());
            _billing = Part("Billing", new BillingInfoControl());
            _contactMethod = Part("Contact method", new ContactMethodControl());
            _finance = Part("Finance summary", new FinanceSummaryControl());
        }

        /// <summary>
        /// The presenter gets the controls through their interfaces, not the concrete control
        /// types.
        /// </summary>
        public ICustomerControl Customer { get { return _customer; } }
        public IBillingInfoControl BillingInfo { get { return _billing; } }
        public IFinanceSummaryControl FinanceSummary { get { return _finance; } }
        public IContactMethodControl ContactMethod { get { return _contactMethod; } }
        /// <summary>
        /// Write-only; the value goes straight to the customer control.
        /// </summary>
        public bool AddressRequired { set { _customer.AddressRequired = value; } }

        /// <summary>
        /// Only the customer and billing controls get Setup, and both run before the base
        /// preparation.
        /// </summary>
        public override void PrepareView()
        {
            _customer.Setup();
            _billing.Setup();
            base.PrepareView();
        }
    }
}
