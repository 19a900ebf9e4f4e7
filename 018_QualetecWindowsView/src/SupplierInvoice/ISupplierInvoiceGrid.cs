/*
 * Declares the paged SupplierInvoiceSummary grid with the selected invoice, a selection event
 * named OnSelectionChanged, and pay, credit note and receive payment actions, each with an event
 * and setter-only switch.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.SupplierInvoice
{
    public interface ISupplierInvoiceGrid : IGridControl<SupplierInvoiceSummary>, ISynchronizeInvoke, IPagedControl
    {  
        event EventHandler OnSelectionChanged;

        event EventHandler PayPurchaseInvoice;

        event EventHandler CreateCreditNote;

        event EventHandler ReceivePayment;

        SupplierInvoiceSummary SelectedInvoice { get; }

        bool AllowPayPurchaseInvoice { set; }

        bool AllowCreateCreditNote { set; }

        bool AllowReceivePayment { set; }
    }
}
