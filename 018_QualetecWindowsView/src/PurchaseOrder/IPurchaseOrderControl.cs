/*
 * Declares the bindable purchase order editor, whose header fields are marked as non-key data
 * fields. Totals and tax type are write-only, so the caller sets them. It also exposes the line
 * item grid, raises events for grid buttons, supplier changes and data requests, and has a focus
 * method and a supplier edit flag.
 */
using System;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.View.PurchaseOrder {
  public interface IPurchaseOrderControl : IControlDataBinding {
    /// <summary>
    /// The three-argument form also marks the order number as not an identity and not nullable.
    /// </summary>
    [DataObjectField(false, false, false)]
    String OrderNumber { get; set; }
    [DataObjectField(false)]
    DateTime OrderDate { get; set; }
    [DataObjectField(false)]
    Guid SupplierId { get; set; }
    [DataObjectField(false)]
    Guid PaymentTermId { get; set; }
    [DataObjectField(false)]
    Guid OrderBy { get; set; }
    [DataObjectField(false)]
    String ShipTo { get; set; }
    [DataObjectField(false)]
    DateTime PromisedDate { get; set; }
    [DataObjectField(false)]
    String Memo { get; set; }
    decimal Subtotal { set; }
    decimal TaxTotal { set; }
    String TaxType { set; }
    decimal Total { set; }

    ILineItemGrid LineItemsControl { get; }

    event Controls.Button.ButtonClickEventHandler GridActionClick;
    /// <summary>
    /// Handlers receive a dictionary that maps purchase orders to line item arrays.
    /// </summary>
    event Action<System.Collections.Generic.Dictionary<Qualetec.DorlaBex.Service.Common.DTO.PurchaseOrder, Qualetec.DorlaBex.Service.Common.DTO.LineItem[]>> DataNeeded;
    event EventHandler SupplierChanged;

    void InitialFocus();

    bool AllowEditSupplier { set; }
  }
}
