/*
 * Find (or pick) vehicles, open the owner, and start a quote, work order or invoice for the
 * selected vehicle.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Vehicle.Controls;
using Qualetec.Windows.View.Vehicle;

namespace Qualetec.Windows.Presentation.Vehicle.Forms
{
    public class FindVehicleForm : SearchForm, IFindVehicleView
    {
        private readonly FindVehicleControl _search = new FindVehicleControl();
        private readonly VehicleGrid _grid = new VehicleGrid();
        private readonly Button _quote, _invoice, _workOrder, _customer, _accept;

        public FindVehicleForm()
        {
            // The search criteria go in the first slot of the search layout and the vehicle grid
            // in the second.
            Arrange(_search, _grid);
            // The lambda reads the NewQuote event each time it runs, not now. Read here in the
            // constructor, the event would still be null, because nothing can subscribe before the
            // form exists.
            _quote = Action("New &quote", () => NewQuote);
            _workOrder = Action("New &work order", () => NewWorkOrder);
            _invoice = Action("New &invoice", () => NewInvoice);
            _customer = Action("Edit &customer", () => EditCustomer);
            // OK raises a Select button click through RaiseButtonClick rather than an event of
            // this form, so the caller picks the vehicle through the usual button-click path.
            _accept = Action("&OK", () => (s, e) => RaiseButtonClick(ButtonType.Select));
            // OK starts hidden and appears only when DisplaySelect is set to true, which is when
            // the form is used for picking.
            _accept.Visible = false;
        }

        public event EventHandler NewQuote;
        public event EventHandler NewInvoice;
        public event EventHandler NewWorkOrder;
        public event EventHandler EditCustomer;

        public IFindVehicleControl SearchVehicle { get { return _search; } }
        public IVehicleGrid VehicleGrid { get { return _grid; } }
        public bool AllowAdd { set { _grid.AllowAdd = value; } }
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        /// <summary>
        /// AllowAction sets all four action buttons at once. The single setters below change one
        /// button each, so whichever setter runs last decides a button's state; for example,
        /// AllowAction = false then AllowNewQuote = true leaves only New quote enabled.
        /// </summary>
        public bool AllowAction { set { _quote.Enabled = _invoice.Enabled = _workOrder.Enabled = _customer.Enabled = value; } }
        public bool AllowNewQuote { set { _quote.Enabled = value; } }
        public bool AllowNewInvoice { set { _invoice.Enabled = value; } }
        public bool AllowNewWorkOrder { set { _workOrder.Enabled = value; } }
        public bool AllowEditCustomer { set { _customer.Enabled = value; } }
        /// <summary>
        /// The grid's select button and the OK button are shown or hidden together.
        /// </summary>
        public bool DisplaySelect { set { _grid.DisplaySelectButton = value; _accept.Visible = value; } }
        public bool DisplayAdd { set { _grid.DisplayAddButton = value; } }
        public bool DisplayEdit { set { _grid.DisplayEditButton = value; } }
        public bool DisplayDelete { set { _grid.DisplayDeleteButton = value; } }
        public bool AllowSelect { set { _grid.AllowSelect = value; } }
        public bool AllowAcceptButton { set { _accept.Enabled = value; } }
    }
}
