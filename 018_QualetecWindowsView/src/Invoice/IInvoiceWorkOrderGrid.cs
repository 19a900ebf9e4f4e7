/*
 * Invoice grid that can act as a plugin control and carries a settable work order id.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Plugins.Interfaces;


namespace Qualetec.Windows.View.Invoice
{
    public interface IInvoiceWorkOrderGrid : IInvoiceGrid,IPluginControl
    {
        Guid WorkOrderId { get; set; }
    }
}
