/*
 * Purchase order search criteria: order number, supplier, and optional status, date type, date
 * range and period, with a Search event.
 */
using System;

namespace Qualetec.Windows.View.PurchaseOrder {
  public interface IFindPurchaseOrderControl {
    event EventHandler Search;
    String OrderNumber { get; set; }
    Guid SupplierId { get; set; }
    Int32? StatusId { get; set; }
    Int32? DateTypeFilter { get; set; }
    DateTime? StartDate { get; set; }
    DateTime? EndDate { get; set; }
    Int32? Period { get; set; }
  }
}
