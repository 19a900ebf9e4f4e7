/*
 * The supplier invoice list of the manage screen.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SupplierInvoice;

namespace Qualetec.Windows.Presentation.SupplierInvoice.Controls
{
    /// <summary>
    /// Supplier invoice results grid. It passes the underlying grid's selection changes on as
    /// OnSelectionChanged with itself as sender. SelectedInvoice is the base grid's Selected row.
    /// </summary>
    public class SupplierInvoiceGrid : GridControl<SupplierInvoiceSummary>, ISupplierInvoiceGrid
    {
        public SupplierInvoiceGrid()
        {
            // Re-raised with this control as sender, and only when someone has subscribed.
            GridResult.SelectionChanged += (s, e) => { if (OnSelectionChanged != null) OnSelectionChanged(this, e); };
        }

        public event EventHandler OnSelectionChanged;
        public event EventHandler PayPurchaseInvoice;
        public event EventHandler CreateCreditNote;
        public event EventHandler ReceivePayment;

        public SupplierInvoiceSummary SelectedInvoice { get { return Selected; } }
        public bool AllowPayPurchaseInvoice { set { } }
        public bool AllowCreateCreditNote { set { } }
        public bool AllowReceivePayment { set { } }
    }
}
