/*
 * Defines a bindable grid of invoices due to a supplier. It raises events when a row's value or
 * applied amount changes, and it exposes the selected invoices.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.SupplierPayment
{
    public interface ISupplierInvoiceDueGrid :IGridControl<SupplierInvoiceDueSummary>,IControlDataBinding
    {
        event Action<SupplierInvoiceDueSummary> ValueChanged;

        /// <summary>
        /// Carries two decimal amounts together with the invoice they belong to, so a handler can
        /// update totals without querying the grid.
        /// </summary>
        event Action<decimal,decimal,SupplierInvoiceDueSummary> AmountAppliedChanged;

        event EventHandler DisplaySupplierInvoiceDue;

        /// <summary>
        /// Returns several invoices at once, unlike SelectedSupplierInvoice below, which returns
        /// one.
        /// </summary>
        SupplierInvoiceDueSummary[] SelectedInvoices { get;}

        SupplierInvoiceDueSummary SelectedSupplierInvoice { get;}
       
        bool CheckAll { set;}

        /// <summary>
        /// Write-only switches that control the tick boxes; their current state cannot be read
        /// here.
        /// </summary>
        bool ShowTickBox { set;}

    }
}
