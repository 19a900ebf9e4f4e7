/*
 * Main invoice editing contract. Header fields are marked as non-key data fields. Totals, tax type
 * and the permission and display flags are write-only, so the caller pushes them in and cannot
 * read them back here. The line item grid is exposed for line handling. Events report changes to
 * the sales customer, invoice-to, vehicle, payment term and invoice date, and DataNeeded passes a
 * dictionary from invoices to their line items.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.View.LineItem;
using System.Collections.Generic;
using Qualetec.Windows.Controls.Button;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.View.Invoice
{
    public interface IInvoiceControl
    {
        [DataObjectField(false)]
        string InvoiceNumber { get; set; }
        [DataObjectField(false)]
        DateTime InvoiceDate { get; set; }
        [DataObjectField(false)]
        Guid CustomerId { get; set; }
        [DataObjectField(false)]
        Guid? ContactId { get; set; }
        [DataObjectField(false)]
        Guid VehicleId { get; set; }
        [DataObjectField(false)]
        Guid PaymentTermId { get; set; }
        [DataObjectField(false)]
        DateTime DueDate { get; set; }
        [DataObjectField(false)]
        string Mileage { get; set; }
        [DataObjectField(false)]
        Guid InvoiceTo { get; set; }
        /// <summary>
        /// Unlike InvoiceTo, DefaultInvoiceTo carries no DataObjectField attribute.
        /// </summary>
        Guid DefaultInvoiceTo { get; set; }
        [DataObjectField(false)]
        string InsuranceClaimNumber { get; set; }
        [DataObjectField(false)]
        string Reference { get; set; }
        [DataObjectField(false)]
        string Memo { get; set; }
        [DataObjectField(false)]
        int? InvoiceCategory { get; set; }
        [DataObjectField(false)]
        Guid? DefaultReportId { get; set; }
        ILineItemGrid LineItemsControl { get; }
        decimal Subtotal { set; }
        decimal TaxTotal { set; }
        decimal Total { set; }
        string TaxType { set; }
        event ButtonClickEventHandler GridActionClick;
        void InitialFocus();
        bool AllowEditCustomer { set; }
        bool DisplayDueDate { set; }
        bool IsValid();
        bool IsCashSaleInvoice { set; }
        /// <summary>
        /// Nullable write-only flag, so a caller can assign null as well as true or false.
        /// </summary>
        bool? IncludeInActiveCustomer { set; }
        bool AllowEditInvoiceTo { set; }
        /// <summary>
        /// The DTO names are qualified because inside this namespace Invoice and LineItem would
        /// resolve to the sibling View namespaces rather than to the DTO types.
        /// </summary>
        event Action<Dictionary<DorlaBex.Service.Common.DTO.Invoice, DorlaBex.Service.Common.DTO.LineItem[]>> DataNeeded;
        event EventHandler SalesCustomerChanged;
        event EventHandler InvoiceToChanged;
        event EventHandler VehicleChanged;
        event EventHandler PaymentTermChanged;
        event EventHandler InvoiceDateChanged;
    }
}
