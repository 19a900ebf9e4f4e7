/*
 * The bindable receive-items control holds the order number, date, supplier and payment term as
 * non-key data fields, exposes the line item grid, and takes write-only totals and tax type.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.View.PurchaseOrder {
  public interface IReceiveItemControl : IControlDataBinding {
    [DataObjectField(false, false, false)]
    String OrderNumber { get; set; }
    [DataObjectField(false)]
    DateTime OrderDate { get; set; }
    [DataObjectField(false)]
    Guid SupplierId { get; set; }
    [DataObjectField(false)]
    Guid PaymentTermId { get; set; }
    ILineItemGrid LineItemsControl { get; }
    decimal Subtotal { set; }
    decimal TaxTotal { set; }
    String TaxType { set; }
    decimal Total { set; }
  }
}
