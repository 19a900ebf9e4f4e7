/*
 * The quote search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Quote;

namespace Qualetec.Windows.Presentation.Quote.Controls
{
    /// <summary>
    /// Quote search criteria: number, registration, customer, quote-to, status and a date filter.
    /// </summary>
    public class FindQuoteControl : DateSearchControl, IFindQuoteControl
    {
        private readonly TextBox _number, _plate;
        private readonly ComboBox _customer, _quoteTo, _status;
        private readonly Button _search;

        public FindQuoteControl()
        {
            _number = TextField("Quote no.");
            _plate = TextField("Registration");
            _customer = Customers("Customer");
            _quoteTo = Customers("Quote to");
            // The status choices come from the QuoteSatus enum type. StatusId reads and writes
            // them through Chosen and Choose.
            _status = Choice("Status", typeof(TordeMex.QuoteSatus));
            DateFilter(TordeMex.FilterDateType.Quote);
            _search = Field("", new Button { Text = "&Search" });
            // Search is raised only when a handler exists and DatesValid passes, so an invalid
            // date range raises nothing. The button stays a field so AllowSearch can disable it.
            _search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            // Clear is passed as a lambda for the same reason as the button actions: its handlers
            // are read when the lambda runs, not during construction.
            ClearButton(() => Clear);
            Height = 265;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string QuoteNumber { get { return _number.Text; } set { _number.Text = value; } }
        /// <summary>
        /// No selection, or a value that is not a Guid, reads as null. Setting null writes
        /// Guid.Empty as the selected value. QuoteTo below follows the same rule.
        /// </summary>
        public Guid? CustomerId { get { return _customer.SelectedValue as Guid?; } set { _customer.SelectedValue = value ?? Guid.Empty; } }
        public Guid? QuoteTo { get { return _quoteTo.SelectedValue as Guid?; } set { _quoteTo.SelectedValue = value ?? Guid.Empty; } }
        public string VehiclePlateNumber { get { return _plate.Text; } set { _plate.Text = value; } }
        public bool AllowSearch { set { _search.Enabled = value; } }
        public int? StatusId { get { return Chosen(_status); } set { Choose(_status, value); } }
    }
}
