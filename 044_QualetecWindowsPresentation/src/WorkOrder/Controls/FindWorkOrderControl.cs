/*
 * The work order search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presentation.WorkOrder.Controls
{
    public class FindWorkOrderControl : DateSearchControl, IFindWorkOrderControl
    {
        private readonly TextBox _number, _plate;
        private readonly ComboBox _customer, _invoiceTo, _status;
        private readonly NumericUpDown _jobType;
        private readonly Button _search;

        public FindWorkOrderControl()
        {
            // The text fields are returned as typed and are not trimmed.
            _number = TextField("Work order no.");
            _plate = TextField("Registration");
            _customer = Customers("Customer");
            _invoiceTo = Customers("Invoice to");
            _status = Choice("Status", typeof(TordeMex.WorkOrderStatus));
            _jobType = Number("Job type", 0);
            // Adds the date-range filter for work orders; DatesValid checks it before a search is
            // raised.
            DateFilter(TordeMex.FilterDateType.WorkOrder);
            _search = Field("", new Button { Text = "&Search" });
            // A click raises Search only when something subscribes and DatesValid() returns true.
            // Otherwise the click does nothing, so an invalid date range never starts a search.
            _search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            // The control is given a fixed height of 250 pixels.
            Height = 250;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string WorkOrderNumber { get { return _number.Text; } set { _number.Text = value; } }
        /// <summary>
        /// The getter gives null when nothing is chosen or the value is not a Guid. The setter
        /// writes Guid.Empty for null, so null round-trips as "no customer".
        /// </summary>
        public Guid? CustomerId { get { return _customer.SelectedValue as Guid?; } set { _customer.SelectedValue = value ?? Guid.Empty; } }
        public Guid? InvoiceTo { get { return _invoiceTo.SelectedValue as Guid?; } set { _invoiceTo.SelectedValue = value ?? Guid.Empty; } }
        public string VehiclePlateNumber { get { return _plate.Text; } set { _plate.Text = value; } }
        public bool AllowSearch { set { _search.Enabled = value; } }
        public int? StatusId { get { return Chosen(_status); } set { Choose(_status, value); } }
        /// <summary>
        /// A job type of 0 means no filter. For example, 3 gives 3, 0 gives null, and setting null
        /// writes 0 back.
        /// </summary>
        public int? JobType { get { return _jobType.Value == 0 ? (int?)null : (int)_jobType.Value; } set { _jobType.Value = value ?? 0; } }
    }
}
