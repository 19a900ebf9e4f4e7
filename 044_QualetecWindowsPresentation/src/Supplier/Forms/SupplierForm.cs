/*
 * Add/edit supplier: details, billing and finance summary, one tab each.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Customer.Controls;
using Qualetec.Windows.Presentation.Supplier.Controls;
using Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presentation.Supplier.Forms
{
    /// <summary>
    /// Add/edit supplier form with three pages: details, billing and a finance summary control
    /// borrowed from the customer screens. PrepareView loads the supplier control's contacts and
    /// address and the billing payment terms, then calls the base preparation. The finance control
    /// gets no Setup call here. AddressRequired just passes through to the details control.
    /// </summary>
    [AutoFormSettings(Title = "Supplier", FormBuilder = typeof(SupplierFormBuilder))]
    public class SupplierForm : ModeForm, ISupplierView
    {
        private readonly SupplierControl _supplier;
        private readonly SupplierBillingInfoControl _billing;
        private readonly FinanceSummaryControl _finance;

        public SupplierForm()
        {
            _supplier = Part("Supplier", new SupplierControl());
            _billing = Part("Billing", new SupplierBillingInfoControl());
            _finance = Part("Finance summary", new FinanceSummaryControl());
        }

        public ISupplierControl Supplier { get { return _supplier; } }
        public ISupplierBillingInfoControl BillingInfo { get { return _billing; } }
        public IFinanceSummaryControl FinanceSummary { get { return _finance; } }
        public bool AddressRequired { set { _supplier.AddressRequired = value; } }

        public override void PrepareView()
        {
            // Setup runs before base.PrepareView so the contact and payment-term lists are filled
            // when the base preparation runs.
            _supplier.Setup();
            _billing.Setup();
            base.PrepareView();
        }
    }
}
