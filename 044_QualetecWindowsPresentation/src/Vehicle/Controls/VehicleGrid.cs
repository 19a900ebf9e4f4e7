/*
 * The vehicle list of the find screen.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Vehicle;

namespace Qualetec.Windows.Presentation.Vehicle.Controls
{
    /// <summary>
    /// Vehicle list of the find screen. SelectedVehicle returns the selected summary through the
    /// base grid's Selected, and the class offers quote, invoice, work order and customer-edit
    /// events for subscribers.
    /// </summary>
    public class VehicleGrid : GridControl<VehicleSummary>, IVehicleGrid
    {
        public event EventHandler NewQuote;
        public event EventHandler NewInvoice;
        public event EventHandler NewWorkOrder;
        public event EventHandler EditCustomer;

        public VehicleSummary SelectedVehicle { get { return Selected; } }
    }
}
