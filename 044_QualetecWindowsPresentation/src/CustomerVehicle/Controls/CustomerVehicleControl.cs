/*
 * Picks a customer and one of that customer's vehicles. LoadCustomers fills the customer list;
 * each customer picked reloads the vehicle list with that customer's vehicles.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.View.CustomerVehicle;

namespace Qualetec.Windows.Presentation.CustomerVehicle.Controls
{
    public partial class CustomerVehicleControl : UserControl, ICustomerVehicleControl
    {
        public CustomerVehicleControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast to Guid? makes an empty selection, where SelectedValue is null, read as
        /// Guid.Empty.
        /// </summary>
        public Guid CustomerId
        {
            get { return (Guid?)cboCustomer.SelectedValue ?? Guid.Empty; }
            // Selecting a customer by Id changes the index, which raises SelectedIndexChanged and
            // reloads the vehicle list.
            set { cboCustomer.SelectedValue = value; }
        }

        public Guid VehicleId
        {
            get { return (Guid?)cboVehicle.SelectedValue ?? Guid.Empty; }
            set { cboVehicle.SelectedValue = value; }
        }

        /// <summary>
        /// Binding the list selects its first row, which loads that customer's vehicles. Setting
        /// SelectedIndex to -1 afterwards clears the pick, and that change also empties the vehicle
        /// list, so the control starts with nothing chosen.
        /// </summary>
        public void LoadCustomers()
        {
            var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest());
            // On failure a warning is shown and the previously bound list stays as it was.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load customers");
                return;
            }
            cboCustomer.DataSource = response.Customers;
            cboCustomer.SelectedIndex = -1;
        }

        private void cboCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is cleared first, so a customer with no vehicles, or a failed lookup, does
            // not leave the previous customer's vehicles showing.
            cboVehicle.DataSource = null;
            // CustomerId is empty when the selection is cleared, for example by the SelectedIndex
            // -1 in LoadCustomers; no service call is made then.
            if (CustomerId == Guid.Empty)
                return;
            var response = Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest { CustomerId = CustomerId });
            if (response.Success)
            {
                // The display and value members are set before the data source, so the list binds
                // with RegistrationNo as the text and Id as the value.
                cboVehicle.DisplayMember = "RegistrationNo";
                cboVehicle.ValueMember = "Id";
                cboVehicle.DataSource = response.Vehicles;
            }
        }
    }
}
