/*
 * A quote: customer, bill-to, vehicle, contact and payment term, dates, references, its line items
 * and totals. Setup loads the customers and payment terms; the vehicles follow the customer.
 * DataNeeded lets a caller collect the quote with its line items (e.g. to print it).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Desktop.Controls.Contact;
using Qualetec.Windows.Desktop.Controls.LineItem;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View;
using Qualetec.Windows.View.LineItem;
using Qualetec.Windows.View.Quote;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presentation.Quote.Controls
{
    /// <summary>
    /// Edits a quote and also serves as an ISalesTransactionControl. It loads its own customer,
    /// term and vehicle lists from the receivable service and only reports changes through events,
    /// leaving the decisions to whoever handles them.
    /// </summary>
    public class QuoteControl : FieldControl, IQuoteControl, ISalesTransactionControl
    {
        private readonly TextBox _number, _policy, _memo, _reference;
        private readonly DateTimePicker _date, _delivery, _expiry;
        private readonly ComboBox _customer, _quoteTo, _vehicle, _term;
        private readonly ContactsCombo _contact;
        private readonly Label _subtotal, _tax, _total, _taxType;
        private readonly LineItemGrid _lineItems;

        public QuoteControl()
        {
            _number = TextField("Quote no.");
            _date = Field("Date", new DateTimePicker());
            // The combos start with no data source but with their display and value members set.
            // Setup binds the lists later.
            _customer = Combo("Customer", null, "CustomerName", "Id");
            _quoteTo = Combo("Quote to", null, "CustomerName", "Id");
            _vehicle = Combo("Vehicle", null, "RegistrationNo", "Id");
            _contact = Field("Contact", new ContactsCombo { OwnerType = TordeMex.EntityType.Customer });
            _term = Combo("Payment term", null, "PaymentTermName", "Id");
            _delivery = Field("Delivery", new DateTimePicker());
            _expiry = Field("Expiry", new DateTimePicker());
            _policy = TextField("Insurance policy no.");
            _reference = TextField("Reference");
            _memo = TextField("Memo");
            _lineItems = Field("Line items", new LineItemGrid { Height = 220 });
            _subtotal = Field("Subtotal", new Label());
            _taxType = Field("Tax type", new Label());
            _tax = Field("Tax", new Label());
            _total = Field("Total", new Label());
            // A customer change first reloads the vehicles and repoints the contacts, and only
            // then raises SalesCustomerChanged. A handler therefore already sees the new
            // customer's vehicles.
            _customer.SelectedIndexChanged += (s, e) => { LoadVehicles(); Raise(SalesCustomerChanged, e); };
            _quoteTo.SelectedIndexChanged += (s, e) => Raise(QuoteToChanged, e);
            // Grid button clicks are passed on with the grid's own sender and arguments, unlike
            // the other events, which are raised through Raise.
            _lineItems.ButtonClick += (s, t, e) => { if (GridActionClick != null) GridActionClick(s, t, e); };
        }

        public event ButtonClickEventHandler GridActionClick;
        /// <summary>
        /// Handlers receive an empty dictionary to fill. GetData returns whatever they put in it.
        /// </summary>
        public event Action<Dictionary<DTO.Quote, DTO.LineItem[]>> DataNeeded;
        public event EventHandler QuoteToChanged;
        public event EventHandler SalesCustomerChanged;

        /// <summary>
        /// Builds a new summary on each read from CustomerId and the combo's text. With no
        /// selection, Id is Guid.Empty.
        /// </summary>
        public DTO.EntitySummaryName Customer { get { return new DTO.EntitySummaryName { Id = CustomerId, Description = _customer.Text }; } }
        public Guid VehicleOwnerId { get; set; }
        public Guid ContactOwnerId { get { return _contact.OwnerId; } set { _contact.OwnerId = value; } }
        public bool AllowAddVehicle { set { } }
        public bool AllowAddContact { set { } }

        public string QuoteNumber { get { return _number.Text; } set { _number.Text = value; } }
        public DateTime QuoteDate { get { return _date.Value; } set { _date.Value = value; } }
        /// <summary>
        /// Reads Guid.Empty when nothing, or a non-Guid value, is selected. Callers therefore test
        /// against Guid.Empty, not null. VehicleId, PaymentTermId and QuoteTo behave the same way.
        /// </summary>
        public Guid CustomerId { get { return _customer.SelectedValue as Guid? ?? Guid.Empty; } set { _customer.SelectedValue = value; } }
        /// <summary>
        /// Converts Guid.Empty to null on both sides: an empty contact id reads as null, and
        /// setting null stores Guid.Empty.
        /// </summary>
        public Guid? ContactId { get { return _contact.ContactId == Guid.Empty ? (Guid?)null : _contact.ContactId; } set { _contact.ContactId = value ?? Guid.Empty; } }
        public Guid VehicleId { get { return _vehicle.SelectedValue as Guid? ?? Guid.Empty; } set { _vehicle.SelectedValue = value; } }
        public Guid PaymentTermId { get { return _term.SelectedValue as Guid? ?? Guid.Empty; } set { _term.SelectedValue = value; } }
        public DateTime DeliveryDate { get { return _delivery.Value; } set { _delivery.Value = value; } }
        public DateTime ExpiryDate { get { return _expiry.Value; } set { _expiry.Value = value; } }
        public Guid QuoteTo { get { return _quoteTo.SelectedValue as Guid? ?? Guid.Empty; } set { _quoteTo.SelectedValue = value; } }
        public Guid DefaultQuoteTo { get; set; }
        public string InsurancePolicyNumber { get { return _policy.Text; } set { _policy.Text = value; } }
        public string Memo { get { return _memo.Text; } set { _memo.Text = value; } }
        public string Reference { get { return _reference.Text; } set { _reference.Text = value; } }
        public ILineItemGrid LineItemsControl { get { return _lineItems; } }
        /// <summary>
        /// The totals are write-only and formatted "N2". For example, 1234.5 shows as 1,234.50
        /// under a culture with comma grouping and a point for decimals.
        /// </summary>
        public decimal Subtotal { set { _subtotal.Text = value.ToString("N2"); } }
        public decimal TaxTotal { set { _tax.Text = value.ToString("N2"); } }
        public decimal Total { set { _total.Text = value.ToString("N2"); } }
        public bool AllowEditCustomer { set { _customer.Enabled = value; } }
        public bool? IncludeInActiveCustomer { set; private get; }
        public string TaxType { set { _taxType.Text = value; } }

        /// <summary>
        /// Sets up the line item grid and contacts, then loads customers, then payment terms. A
        /// failed customer lookup leaves both customer combos unbound, but the term lookup still
        /// runs.
        /// </summary>
        public void Setup()
        {
            _lineItems.Setup();
            _contact.Setup();
            var customers = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest());
            if (customers.Success)
            {
                _customer.DataSource = customers.Customers;
                // The quote-to combo gets a cloned list so the two combos are not bound to the
                // same list object. Bound to one object, they would share a selection position,
                // and picking a customer would also move quote to.
                _quoteTo.DataSource = customers.Customers.Clone();
            }
            var terms = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest());
            if (terms.Success) _term.DataSource = terms.PaymentTerms;
            // Binding a non-empty list selects its first item, so the index is reset after
            // binding. The reset on the customer combo fires SelectedIndexChanged. With CustomerId
            // now Guid.Empty, LoadVehicles clears the vehicles and returns early.
            foreach (var box in new[] { _customer, _quoteTo, _term }) box.SelectedIndex = -1;   // a new document starts with none chosen
        }

        /// <summary>
        /// Returns an empty dictionary when no DataNeeded handler is attached.
        /// </summary>
        public Dictionary<DTO.Quote, DTO.LineItem[]> GetData()
        {
            var data = new Dictionary<DTO.Quote, DTO.LineItem[]>();
            if (DataNeeded != null) DataNeeded(data);
            return data;
        }

        public void InitialFocus()
        {
            _customer.Focus();
        }

        /// <summary>
        /// The contact owner follows the customer even when the customer is empty. The vehicle list
        /// is cleared first, so a previous customer's vehicles never remain. A failed vehicle
        /// lookup leaves the list empty.
        /// </summary>
        private void LoadVehicles()
        {
            _contact.OwnerId = CustomerId;
            _vehicle.DataSource = null;
            if (CustomerId == Guid.Empty) return;
            var response = Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest { CustomerId = CustomerId });
            if (response.Success) _vehicle.DataSource = response.Vehicles;
            _vehicle.DisplayMember = "RegistrationNo";
            _vehicle.ValueMember = "Id";
        }
    }
}
