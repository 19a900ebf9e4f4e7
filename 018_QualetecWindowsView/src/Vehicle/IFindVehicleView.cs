/*
 * Defines the vehicle search screen. It combines criteria with a paged grid, events for creating a
 * quote, invoice or work order and for editing the customer, and many write-only switches.
 */
using System;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Vehicle
{
    public interface IFindVehicleView :ISearchView
    {
        /// <summary>
        /// These four events match those on IVehicleGrid.
        /// </summary>
        event EventHandler NewQuote;
        event EventHandler NewInvoice;
        event EventHandler NewWorkOrder;
        event EventHandler EditCustomer;

        IFindVehicleControl SearchVehicle { get;}
        IVehicleGrid VehicleGrid { get; }

        /// <summary>
        /// The Allow switches enable actions, while the Display switches below control visibility,
        /// so an action can be visible yet disabled.
        /// </summary>
        bool AllowAdd{ set;}
        bool AllowEdit{ set;}
        bool AllowDelete{ set;}
        bool AllowAction { set;}
        bool AllowNewQuote { set;}
        bool AllowNewInvoice { set;}
        bool AllowNewWorkOrder { set;}

        bool AllowEditCustomer { set;}

        bool DisplaySelect { set;}
        bool DisplayAdd { set;}
        bool DisplayEdit { set;}
        bool DisplayDelete { set;}

        /// <summary>
        /// Write-only switches for selecting a vehicle and for the accept button.
        /// </summary>
        bool AllowSelect { set;}
        bool AllowAcceptButton { set;}
    }
}
