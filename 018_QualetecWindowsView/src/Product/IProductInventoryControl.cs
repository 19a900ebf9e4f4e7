/*
 * The product stock figures control holds quantity on hand, allocated, on order and available,
 * plus order minimums. It raises an AdjustInventory event and takes a write-only flag that enables
 * adjustment.
 */
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.Product {
  public interface IProductInventoryControl {
    event EventHandler AdjustInventory;
    [DataObjectField(false)]
    decimal QoH { get; set; }
    [DataObjectField(false)]
    decimal QtyAllocated { get; set; }
    [DataObjectField(false)]
    decimal QtyOnOrder { get; set; }
    [DataObjectField(false)]
    decimal QtyAvailable { get; set; }
    [DataObjectField(false)]
    decimal MinimumOrder { get; set; }
    [DataObjectField(false)]
    decimal MinimumReOrder { get; set; }

    bool AllowAdjustInventory { set; }
  }
}
