/*
 * Defines a bindable, paged grid of vehicle summaries that exposes the selected vehicle.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.Vehicle
{
    public interface IVehicleGrid : IGridControl<VehicleSummary>,IControlDataBinding,IPagedControl
    {
        /// <summary>
        /// Action events raised from the grid, matching those on IFindVehicleView.
        /// </summary>
        event EventHandler NewQuote;
        event EventHandler NewInvoice;
        event EventHandler NewWorkOrder;
        event EventHandler EditCustomer;

        VehicleSummary SelectedVehicle { get;}
    }
}
