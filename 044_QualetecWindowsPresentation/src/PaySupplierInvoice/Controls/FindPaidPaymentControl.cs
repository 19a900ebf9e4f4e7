/*
 * The supplier payment search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SupplierPayment;

namespace Qualetec.Windows.Presentation.PaySupplierInvoice.Controls
{
    public class FindPaidPaymentControl : DateSearchControl, IFindPaidPaymentControl
    {
        private readonly TextBox _number;
        private readonly ComboBox _supplier;

        public FindPaidPaymentControl()
        {
            _number = TextField("Payment no.");
            _supplier = Suppliers("Supplier");
            // Adds the date range filter for the issue-payment date type.
            DateFilter(TordeMex.FilterDateType.IssuePayment);
            var search = Field("", new Button { Text = "&Search" });
            // DatesValid is checked only when Search has a subscriber. An invalid date range stops
            // the event.
            search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            // A lambda is passed instead of the event's current value, so the button reads Clear
            // at click time and sees handlers added after construction.
            ClearButton(() => Clear);
            Height = 170;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        /// <summary>
        /// Setting null selects Guid.Empty. The getter returns null when the selection is not a
        /// Guid.
        /// </summary>
        public Guid? SupplierId { get { return _supplier.SelectedValue as Guid?; } set { _supplier.SelectedValue = value ?? Guid.Empty; } }
        public string PaymentNumber { get { return _number.Text; } set { _number.Text = value; } }
    }
}
