/*
 * Declares supplier invoice criteria: number, a non-nullable supplier id, and nullable status,
 * date type, date range and period, with Search and Clear events.
 */
using System;

namespace Qualetec.Windows.View.SupplierInvoice
{
    public interface IFindSupplierInvoiceControl
    {
        event EventHandler Search;
        event EventHandler Clear;

        string InvoiceNumber { get; set; }

        Guid SupplierId { get; set; }

        Nullable<int> StatusId { get; set; }

        Nullable<int> DateTypeFilter { get; set; }

        Nullable<DateTime> StartDate { get; set; }

        Nullable<DateTime> EndDate { get; set; }

        Nullable<int> Period { get; set; }
    }
}
