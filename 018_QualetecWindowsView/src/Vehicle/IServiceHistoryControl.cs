/*
 * Defines a plugin panel showing a vehicle's invoices and the line items of the selected invoice,
 * filtered by an invoice date range.
 */
using System;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.View.Invoice;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.View.Vehicle
{
    public interface IServiceHistoryControl :IPluginControl
    {
        event EventHandler InvoiceSelectionChanged;
        event EventHandler Search;

        /// <summary>
        /// Read-only, so the vehicle cannot be changed through this interface.
        /// </summary>
        Guid VehicleId { get;}
        DateTime? InvoiceFrom { get; set;}
        DateTime? InvoiceTo { get; set;}

        IInvoiceGrid Invoice { get; }
        ILineItemGrid LineItem { get; }

        /// <summary>
        /// Has an event-handler signature, so it can be attached directly to
        /// InvoiceSelectionChanged or to the invoice grid's selection event.
        /// </summary>
        void OnSelectedInvoiceChanged(object sender, EventArgs e);
        /// <summary>
        /// Read-only flag that callers can check before acting on the control.
        /// </summary>
        bool Disposing { get;}
    }
}
