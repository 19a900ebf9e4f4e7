/*
 * The received payment search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.ReceivePayment;

namespace Qualetec.Windows.Presentation.ReceivePayment.Controls
{
    /// <summary>
    /// Received payment search criteria: payment number, customer and a date filter.
    /// </summary>
    public class FindReceivePaymentControl : DateSearchControl, IFindReceivePaymentControl
    {
        private readonly TextBox _number;
        private readonly ComboBox _customer;

        public FindReceivePaymentControl()
        {
            _number = TextField("Payment no.");
            _customer = Customers("Customer");
            DateFilter(TordeMex.FilterDateType.ReceivedPayment);
            // The Search button is kept only as a local variable, so unlike the quote search
            // control this one offers no switch to disable it.
            var search = Field("", new Button { Text = "&Search" });
            // Search is raised only when a handler exists and DatesValid passes. An invalid date
            // range raises nothing.
            search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            ClearButton(() => Clear);
            Height = 170;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        /// <summary>
        /// No selection reads as null. Setting null writes Guid.Empty as the selected value.
        /// </summary>
        public Guid? CustomerId { get { return _customer.SelectedValue as Guid?; } set { _customer.SelectedValue = value ?? Guid.Empty; } }
        public string PaymentNumber { get { return _number.Text; } set { _number.Text = value; } }
    }
}
