/*
 * The vehicle search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Vehicle;

namespace Qualetec.Windows.Presentation.Vehicle.Controls
{
    /// <summary>
    /// Vehicle search criteria: registration, VIN, customer name and an include-discontinued flag,
    /// plus the base's vehicle date filter. Search is raised only when a handler is attached and
    /// the dates pass DatesValid. Clear is handed to ClearButton as a lambda so that it is read at
    /// click time.
    /// </summary>
    public class FindVehicleControl : DateSearchControl, IFindVehicleControl
    {
        private readonly TextBox _plate, _vin, _customer;
        private readonly CheckBox _discontinued;

        public FindVehicleControl()
        {
            _plate = TextField("Registration");
            _vin = TextField("VIN");
            _customer = TextField("Customer");
            _discontinued = Check("Include discontinued");
            DateFilter(TordeMex.FilterDateType.Vehicle);
            var search = Field("", new Button { Text = "&Search" });
            search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            ClearButton(() => Clear);
            Height = 230;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string Plate { get { return _plate.Text; } set { _plate.Text = value; } }
        public string Vin { get { return _vin.Text; } set { _vin.Text = value; } }
        public string CustomerName { get { return _customer.Text; } set { _customer.Text = value; } }
        public bool IncludeDiscontinued { get { return _discontinued.Checked; } set { _discontinued.Checked = value; } }
        /// <summary>
        /// Disabling the customer box locks that criterion for the user, while code can still set
        /// its text through CustomerName.
        /// </summary>
        public bool AllowEditCustomer { set { _customer.Enabled = value; } }
    }
}
