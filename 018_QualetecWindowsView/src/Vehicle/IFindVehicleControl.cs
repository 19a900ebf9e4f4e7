/*
 * Defines vehicle search criteria: plate, VIN, customer name, a discontinued flag, and a date
 * filter with a range or period. Search and Clear events report the user's requests.
 */
using System;

namespace Qualetec.Windows.View.Vehicle
{
    public interface IFindVehicleControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        string Plate { get; set; }
        string Vin { get; set; }
        string CustomerName { get; set;}
        bool IncludeDiscontinued { get;set;}
        /// <summary>
        /// Nullable, so each date criterion can be left unset.
        /// </summary>
        int? DateTypeFilter { get; set;}
        DateTime? StartDate { get;set;}
        DateTime? EndDate { get;set;}
        int? Period { get; set;}
        bool AllowEditCustomer { set;}
    }
}
