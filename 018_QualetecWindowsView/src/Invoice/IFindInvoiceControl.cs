/*
 * Invoice search criteria with Search and Clear events: text filters, plus nullable status,
 * category, date type, start and end date and period filters that can hold no value; AllowSearch
 * is write-only.
 */
using System;

namespace Qualetec.Windows.View.Invoice
{
    public interface IFindInvoiceControl
    {
        event EventHandler Search;
        event EventHandler Clear;
        string InvoiceNumber { get; set; }
        string CustomerName { get; set; }
        string InvoiceToName { get; set; }
        string VehiclePlateNumber { get; set; }
        bool AllowSearch { set; }
        int? StatusId { get; set; }
        int? InvoiceCategory { get; set; }
        int? DateTypeFilter { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
        int? Period { get; set; }
    }
}
