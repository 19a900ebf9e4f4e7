/*
 * Declares the paged SupplierSummary grid with the selected supplier, a setter-only outstanding
 * balance total and its display switch, and events for ordering, invoicing, crediting and paying.
 */
using System;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Supplier
{
    public interface ISupplierGrid : IGridControl<SupplierSummary>, ISynchronizeInvoke, IControlDataBinding, IPagedControl
    { 
        event EventHandler NewOrder;

        event EventHandler NewSupplierInvoice;

        event EventHandler NewCreditInvoice;

        event EventHandler PayPurchaseInvoice;

        SupplierSummary SelectedSupplier { get; }

        decimal TotalOutstandingBalance { set; }

        bool AllowNewOrder { set; }

        bool AllowNewSupplierInvoice { set; }

        bool AllowPayPurchaseInvoice { set; }

        bool DisplayTotalOutstanding { set; }
    }
}
