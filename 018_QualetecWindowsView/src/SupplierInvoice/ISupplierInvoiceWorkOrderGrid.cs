/*
 * Extends the supplier invoice grid as a plugin control carrying a read/write WorkOrderId.
 */
using System;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.View.SupplierInvoice
{
    public interface ISupplierInvoiceWorkOrderGrid : ISupplierInvoiceGrid, IPluginControl
    {
        Guid WorkOrderId { get; set; }
    }
}
