/*
 * An invoice: customer, invoice-to, vehicle, contact and payment term, dates, mileage, references,
 * its line items and totals. Setup loads the customers and payment terms; the vehicles follow the
 * customer. DataNeeded lets a caller collect the invoice with its line items (e.g. to print it).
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
using Qualetec.Windows.Validator;
using Qualetec.Windows.View.Invoice;
using Qualetec.Windows.View.LineItem;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presentation.Invoice.Controls
{
    /// <summary>
    /// Combo boxes bind to service lists by display and value member names, and their selections
    /// are exposed as Guid ids where Guid.Empty stands for nothing chosen.
    /// </summary>
    public class InvoiceControl : FieldControl, IInvoiceControl
    {
        private readonly TextBox _number, _mileage, _claim, _reference, _memo;
        private readonly DateTimePicker _date, _due;
        private readonly ComboBox _customer, _invoiceTo, _vehicle, _term;
        private readonly ContactsCombo _contact;
        private readonly Label _subtotal, _tax, _total, _taxType;
        private readonly LineItemGrid _lineItems;
        /// <summary>
        /// CashSalesInvoiceControl sets this true so that Setup's customer query also returns the
        /// cash sales customer.
        /// </summary>
        protected bool IncludeCashSalesCustomer;

        public InvoiceControl()
        {
            _number = TextField("Invoice no.");
            _date = Field("Date", new DateTimePicker());
            _customer = Combo("Customer", null, "CustomerName", "Id");
            // Only ControlToValidate ties this validator to the customer combo; no reference to it
            // is kept here.
            new RequiredFieldValidator { ControlToValidate = _customer, ErrorMessage = "Choose the customer of the invoice." };
            _invoiceTo = Combo("Invoice to", null, "CustomerName", "Id");
            _vehicle = Combo("Vehicle", null, "RegistrationNo", "Id");
            // The contact list belongs to the chosen customer, because LoadVehicles sets OwnerId
            // each time the customer changes.
            _contact = Field("Contact", new ContactsCombo { OwnerType = TordeMex.EntityType.Customer });
            _term = Combo("Payment term", null, "PaymentTermName", "Id");
            _due = Field("Due", new DateTimePicker());
            _mileage = TextField("Mileage");
            _claim = TextField("Insurance claim no.");
            _reference = TextField("Reference");
            _memo = TextField("Memo");
            _lineItems = Field("Line items", new LineItemGrid { Height = 220 });
            _subtotal = Field("Subtotal", new Label());
            _taxType = Field("Tax type", new Label());
            _tax = Field("Tax", new Label());
            _total = Field("Total", new Label());
            // Vehicles and the contact owner are reloaded before SalesCustomerChanged is raised,
            // so handlers already see the new customer's vehicles.
            _customer.SelectedIndexChanged += (s, e) => { LoadVehicles(); Raise(SalesCustomerChanged, e); };
            _invoiceTo.SelectedIndexChanged += (s, e) => Raise(InvoiceToChanged, e);
            _vehicle.SelectedIndexChanged += (s, e) => Raise(VehicleChanged, e);
            _term.SelectedIndexChanged += (s, e) => Raise(PaymentTermChanged, e);
            _date.ValueChanged += (s, e) => Raise(InvoiceDateChanged, e);
            // Grid button clicks are forwarded with the grid's own sender, button and event
            // arguments.
            _lineItems.ButtonClick += (s, t, e) => { if (GridActionClick != null) GridActionClick(s, t, e); };
        }

        public event ButtonClickEventHandler GridActionClick;
        /// <summary>
        /// Handlers fill the dictionary they are given; GetData creates it and returns it.
        /// </summary>
        public event Action<Dictionary<DTO.Invoice, DTO.LineItem[]>> DataNeeded;
        public event EventHandler SalesCustomerChanged;
        public event EventHandler InvoiceToChanged;
        public event EventHandler VehicleChanged;
        public event EventHandler PaymentTermChanged;
        public event EventHandler InvoiceDateChanged;

        public string InvoiceNumber { get { return _number.Text; } set { _number.Text = value; } }
        public DateTime InvoiceDate { get { return _date.Value; } set { _date.Value = value; } }
        /// <summary>
        /// Reads Guid.Empty when nothing is selected or when the selected value is not a Guid.
        /// </summary>
        public Guid CustomerId { get { return _customer.SelectedValue as Guid? ?? Guid.Empty; } set { _customer.SelectedValue = value; } }
        /// <summary>
        /// ContactsCombo uses Guid.Empty for no contact; this property turns that into null on
        /// reading and turns null back into Guid.Empty on writing.
        /// </summary>
        public Guid? ContactId { get { return _contact.ContactId == Guid.Empty ? (Guid?)null : _contact.ContactId; } set { _contact.ContactId = value ?? Guid.Empty; } }
        public Guid VehicleId { get { return _vehicle.SelectedValue as Guid? ?? Guid.Empty; } set { _vehicle.SelectedValue = value; } }
        public Guid PaymentTermId { get { return _term.SelectedValue as Guid? ?? Guid.Empty; } set { _term.SelectedValue = value; } }
        public DateTime DueDate { get { return _due.Value; } set { _due.Value = value; } }
        public string Mileage { get { return _mileage.Text; } set { _mileage.Text = value; } }
        public Guid InvoiceTo { get { return _invoiceTo.SelectedValue as Guid? ?? Guid.Empty; } set { _invoiceTo.SelectedValue = value; } }
        /// <summary>
        /// DefaultInvoiceTo, InvoiceCategory and DefaultReportId are stored values with no control
        /// behind them.
        /// </summary>
        public Guid DefaultInvoiceTo { get; set; }
        public string InsuranceClaimNumber { get { return _claim.Text; } set { _claim.Text = value; } }
        public string Reference { get { return _reference.Text; } set { _reference.Text = value; } }
        public string Memo { get { return _memo.Text; } set { _memo.Text = value; } }
        public int? InvoiceCategory { get; set; }
        public Guid? DefaultReportId { get; set; }
        public ILineItemGrid LineItemsControl { get { return _lineItems; } }
        /// <summary>
        /// Totals are shown with the N2 format, so 1234.5 displays as 1,234.50 under a culture that
        /// groups with commas.
        /// </summary>
        public decimal Subtotal { set { _subtotal.Text = value.ToString("N2"); } }
        public decimal TaxTotal { set { _tax.Text = value.ToString("N2"); } }
        public decimal Total { set { _total.Text = value.ToString("N2"); } }
        public string TaxType { set { _taxType.Text = value; } }
        public bool AllowEditCustomer { set { _customer.Enabled = value; } }
        public bool DisplayDueDate { set { _due.Visible = value; } }
        /// <summary>
        /// A cash sale disables both the vehicle and the contact boxes; setting false enables them
        /// again.
        /// </summary>
        public bool IsCashSaleInvoice { set { _vehicle.Enabled = _contact.Enabled = !value; } }
        public bool? IncludeInActiveCustomer { set; private get; }
        public bool AllowEditInvoiceTo { set { _invoiceTo.Enabled = value; } }

        /// <summary>
        /// Valid as soon as a customer is chosen; no other field is checked.
        /// </summary>
        public bool IsValid()
        {
            return CustomerId != Guid.Empty;
        }

        /// <summary>
        /// Virtual so a derived control can extend it. If a service call fails, its combo gets no
        /// data source and no error is shown.
        /// </summary>
        public virtual void Setup()
        {
            _lineItems.Setup();
            _contact.Setup();
            var customers = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest { IncludeCashSalesCustomer = IncludeCashSalesCustomer });
            if (customers.Success)
            {
                _customer.DataSource = customers.Customers;
                // Invoice-to gets a clone of the customer list, so the two combos don't share one
                // binding position and move together.
                _invoiceTo.DataSource = customers.Customers.Clone();
            }
            var terms = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest());
            if (terms.Success) _term.DataSource = terms.PaymentTerms;
            foreach (var box in new[] { _customer, _invoiceTo, _term }) box.SelectedIndex = -1;   // a new document starts with none chosen
        }

        /// <summary>
        /// With no DataNeeded handler this returns an empty dictionary.
        /// </summary>
        public Dictionary<DTO.Invoice, DTO.LineItem[]> GetData()
        {
            var data = new Dictionary<DTO.Invoice, DTO.LineItem[]>();
            if (DataNeeded != null) DataNeeded(data);
            return data;
        }

        public void InitialFocus()
        {
            _customer.Focus();
        }

        /// <summary>
        /// The contact owner is set even when the customer is cleared, so the contact list follows
        /// an empty choice too.
        /// </summary>
        private void LoadVehicles()
        {
            _contact.OwnerId = CustomerId;
            // The old vehicles are dropped first, so a cleared customer or a failed lookup leaves
            // the vehicle list empty.
            _vehicle.DataSource = null;
            if (CustomerId == Guid.Empty) return;
            var response = Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest { CustomerId = CustomerId });
            if (response.Success) _vehicle.DataSource = response.Vehicles;
            // The member names are set again after each new binding; on the early return they keep
            // their earlier values.
            _vehicle.DisplayMember = "RegistrationNo";
            _vehicle.ValueMember = "Id";
        }
    }
}
