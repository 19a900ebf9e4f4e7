/*
 * A plugin purchase order grid that adds a settable WorkOrderId.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.PurchaseOrder {
  public interface IPurchaseOrderWorkOrderGrid : IOrderGrid, IPluginControl {
    Guid WorkOrderId { get; set; }
  }
}
