/*
 * Declares the grid of invoices due against a payment, with multi-row and single-row selection, a
 * setter-only CheckAll toggle and events for row value and applied amount changes.
 */
using System;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.ReceivePayment 
{
    public interface IInvoiceDueGrid : IGridControl<InvoiceDueSummary>, ISynchronizeInvoke, IControlDataBinding
    { 
        event Action<InvoiceDueSummary> ValueChanged;

        /// <summary>
        /// Handlers must take two decimals followed by the affected row, in the order the Action
        /// signature fixes.
        /// </summary>
        event Action<decimal,decimal,InvoiceDueSummary> AmountAppliedChanged;

        event EventHandler DisplayInvoiceDue;

        InvoiceDueSummary[] SelectedInvoices { get; }

        InvoiceDueSummary SelectedInvoice { get; }

        bool CheckAll { set; }
    }
}
