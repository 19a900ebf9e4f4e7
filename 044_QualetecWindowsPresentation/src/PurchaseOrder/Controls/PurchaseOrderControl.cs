/*
 * A purchase order: supplier, payment term, who ordered, ship-to, dates, memo, its line items and
 * totals. Setup loads the suppliers, payment terms and employees. DataNeeded lets a caller collect
 * the order with its line items (e.g. to print it).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Desktop.Controls.LineItem;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.LineItem;
using Qualetec.Windows.View.PurchaseOrder;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presentation.PurchaseOrder.Controls
{
    public class PurchaseOrderControl : FieldControl, IPurchaseOrderControl
    {
        private readonly TextBox _number, _shipTo, _memo;
        private readonly DateTimePicker _date, _promised;
        private readonly ComboBox _supplier, _term, _orderBy;
        private readonly Label _subtotal, _tax, _total, _taxType;
        private readonly LineItemGrid _lineItems;

        public PurchaseOrderControl()
        {
            _number = TextField("Order no.");
            _date = Field("Date", new DateTimePicker());
            // The three combos start with no data source, each with a display member and "Id" as
            // value member. Setup fills them; until then their Id getters return Guid.Empty.
            _supplier = Combo("Supplier", null, "SupplierName", "Id");
            _term = Combo("Payment term", null, "PaymentTermName", "Id");
            _orderBy = Combo("Ordered by", null, "FirstName", "Id");
            _shipTo = TextField("Ship to");
            _promised = Field("Promised", new DateTimePicker());
            _memo = TextField("Memo");
            _lineItems = Field("Line items", new LineItemGrid { Height = 240, IsCostLineItem = true });
            _subtotal = Field("Subtotal", new Label());
            _taxType = Field("Tax type", new Label());
            _tax = Field("Tax", new Label());
            _total = Field("Total", new Label());
            // SupplierChanged can also fire when Setup binds the supplier list, because binding
            // changes the selected index.
            _supplier.SelectedIndexChanged += (s, e) => { if (SupplierChanged != null) SupplierChanged(this, e); };
            // Line item grid button clicks are passed on with their original arguments.
            _lineItems.ButtonClick += (s, t, e) => { if (GridActionClick != null) GridActionClick(s, t, e); };
        }

        public event ButtonClickEventHandler GridActionClick;
        /// <summary>
        /// Handlers receive the dictionary that GetData creates and add the order and its line
        /// items to it.
        /// </summary>
        public event Action<Dictionary<DTO.PurchaseOrder, DTO.LineItem[]>> DataNeeded;
        public event EventHandler SupplierChanged;

        public string OrderNumber { get { return _number.Text; } set { _number.Text = value; } }
        public DateTime OrderDate { get { return _date.Value; } set { _date.Value = value; } }
        /// <summary>
        /// Guid.Empty when no supplier is selected. The term and ordered-by getters work the same
        /// way.
        /// </summary>
        public Guid SupplierId { get { return _supplier.SelectedValue as Guid? ?? Guid.Empty; } set { _supplier.SelectedValue = value; } }
        public Guid PaymentTermId { get { return _term.SelectedValue as Guid? ?? Guid.Empty; } set { _term.SelectedValue = value; } }
        public Guid OrderBy { get { return _orderBy.SelectedValue as Guid? ?? Guid.Empty; } set { _orderBy.SelectedValue = value; } }
        public string ShipTo { get { return _shipTo.Text; } set { _shipTo.Text = value; } }
        public DateTime PromisedDate { get { return _promised.Value; } set { _promised.Value = value; } }
        public string Memo { get { return _memo.Text; } set { _memo.Text = value; } }
        /// <summary>
        /// The totals are write-only and shown with "N2". For example, 1234.5 becomes "1,234.50"
        /// under an English culture; the current culture decides the separators.
        /// </summary>
        public decimal Subtotal { set { _subtotal.Text = value.ToString("N2"); } }
        public decimal TaxTotal { set { _tax.Text = value.ToString("N2"); } }
        /// <summary>
        /// Shown as given, with no formatting.
        /// </summary>
        public string TaxType { set { _taxType.Text = value; } }
        public decimal Total { set { _total.Text = value.ToString("N2"); } }
        public ILineItemGrid LineItemsControl { get { return _lineItems; } }
        /// <summary>
        /// False disables the supplier combo, so the supplier can no longer be changed.
        /// </summary>
        public bool AllowEditSupplier { set { _supplier.Enabled = value; } }

        /// <summary>
        /// Sets up the line items first, then loads each lookup from its service through Agent. A
        /// list is assigned only when its response reports Success; otherwise that combo stays
        /// without data and its Id reads Guid.Empty.
        /// </summary>
        public void Setup()
        {
            _lineItems.Setup();
            var terms = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest());
            if (terms.Success) _term.DataSource = terms.PaymentTerms;
            // after the terms: the supplier that the list selects brings its own term
            var suppliers = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest());
            if (suppliers.Success) _supplier.DataSource = suppliers.Suppliers;
            var employees = Agent.AccountReceivableService.FindEmployee(new FindEmployeeRequest());
            if (employees.Success) _orderBy.DataSource = employees.Employees;
        }

        /// <summary>
        /// Creates an empty dictionary and hands it to every DataNeeded handler in turn, so all of
        /// them fill the same instance. With no handler the result is empty.
        /// </summary>
        public Dictionary<DTO.PurchaseOrder, DTO.LineItem[]> GetData()
        {
            var data = new Dictionary<DTO.PurchaseOrder, DTO.LineItem[]>();
            if (DataNeeded != null) DataNeeded(data);
            return data;
        }

        /// <summary>
        /// Focus starts on the supplier combo.
        /// </summary>
        public void InitialFocus()
        {
            _supplier.Focus();
        }
    }
}
