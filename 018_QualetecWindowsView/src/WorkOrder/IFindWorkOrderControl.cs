/*
 * Defines work order search criteria: number, customer, invoice-to party, plate, a date filter
 * with a range or period, status and job type. Search and Clear events and a write-only switch
 * that enables searching complete it.
 */
using System;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.Windows.View.WorkOrder
{
    public interface IFindWorkOrderControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        string WorkOrderNumber { get; set; }
        Guid? CustomerId { get; set;}
        /// <summary>
        /// Nullable Guid, so InvoiceTo works as a party filter that can be left unset.
        /// </summary>
        Guid? InvoiceTo { get; set; }        
        string VehiclePlateNumber { get; set; }
        int? DateTypeFilter { get; set;}
        DateTime? StartDate { get;set;}
        DateTime? EndDate { get;set;}
        int? Period { get; set;}
        /// <summary>
        /// StatusId and JobType are nullable integer codes, unset when that filter is not used.
        /// </summary>
        int? StatusId { get; set; }
        int? JobType { get; set; }

        bool AllowSearch { set;}
    }
}
