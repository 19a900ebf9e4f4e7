/*
 * The supplier's payment term and payment method. Setup loads the payment terms from the server.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presentation.Supplier.Controls
{
    /// <summary>
    /// Holds the supplier's payment term and payment method. The method list comes from an enum.
    /// The term list is empty until Setup asks the receivables service for payment terms. Setup
    /// must run before a PaymentTermId can select anything.
    /// </summary>
    public class SupplierBillingInfoControl : FieldControl, ISupplierBillingInfoControl
    {
        private readonly ComboBox _term, _method;

        public SupplierBillingInfoControl()
        {
            // Starts with no data source. Items show PaymentTermName and yield Id as their value.
            _term = Combo("Payment term", null, "PaymentTermName", "Id");
            _method = Combo("Payment method", EnumItems(typeof(TordeMex.PaymentMethod)));
        }

        /// <summary>
        /// Null when no Guid is selected. Setting null assigns Guid.Empty, which selects a term
        /// only if one has that id.
        /// </summary>
        public Guid? PaymentTermId { get { return _term.SelectedValue as Guid?; } set { _term.SelectedValue = (object)value ?? Guid.Empty; } }
        public int? PaymentMethodId { get { return _method.SelectedValue as int?; } set { _method.SelectedValue = (object)value ?? 0; } }

        public void Setup()
        {
            var response = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest());
            // On a failed response the list stays as it was, and no message is shown.
            if (response.Success) _term.DataSource = response.PaymentTerms;
        }
    }
}
