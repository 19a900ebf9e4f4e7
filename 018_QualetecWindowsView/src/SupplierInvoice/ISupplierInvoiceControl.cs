/*
 * Declares the supplier invoice editor. Header fields are read/write and mostly tagged as bindable
 * data fields, while totals and tax type are setter-only. Line items sit behind LineItemsControl,
 * and events report grid button clicks and changes to supplier, payment term, invoice date and
 * work order number.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.View.SupplierInvoice
{
    public interface ISupplierInvoiceControl
    {
        [DataObjectField(false)]
        Guid SupplierId { get; set; }

        [DataObjectField(false)]
        Guid PaymentTermId { get; set; }

        [DataObjectField(false)]
        string OrderNumber { get; set; }

        [DataObjectField(false)]
        DateTime SupplierInvoiceDate { get; set; }

        /// <summary>
        /// The due date is nullable while the invoice date is not, so an invoice may carry no due
        /// date.
        /// </summary>
        [DataObjectField(false)]
        DateTime? SupplierInvoiceDueDate { get; set; }

        [DataObjectField(false)]
        string SupplierInvoiceNumber { get; set; }

        [DataObjectField(false)]
        string Memo { get; set; }

        decimal Subtotal { set; }

        decimal TaxTotal { set; }

        string TaxType { set; }

        decimal Total { set; }

        /// <summary>
        /// StatusId and WorkOrderNumber are read/write but carry no DataObjectField tag.
        /// </summary>
        int StatusId { get; set; }
        string WorkOrderNumber { get; set; }
        ILineItemGrid LineItemsControl { get; }

        event ButtonClickEventHandler GridActionClick;

        event EventHandler SelectedSupplierChanged;

        event EventHandler PaymentTermChanged;
        event EventHandler InvoiceDateChanged;
        event EventHandler WorkOrderNumberChanged;

        bool AllowEditSupplier { set; }
    }
}
