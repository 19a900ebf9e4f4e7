/*
 * Defines the mode-aware, bindable work order screen. It exposes its form, events for converting,
 * creating a purchase order and sending by email or SMS, and write-only permission switches.
 */
using System;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.WorkOrder
{
    public interface IWorkOrderView : IModeView, IControlDataBinding
    {
        /// <summary>
        /// Each event is paired with an Allow switch below, except that SendAsEmail and SendAsSMS
        /// share AllowSendWorkOrder.
        /// </summary>
        event EventHandler ConvertToInvoice;
        event EventHandler CreatePurchaseOrder;
        event EventHandler SendAsEmail;
        event EventHandler SendAsSMS;

        bool AllowConvertToInvoice { set;}
        bool AllowCreatePurchaseOrder { set;}
        IWorkOrderControl WorkOrderControl { get; }
        bool AllowModifyField { set;}
        bool AllowSendWorkOrder { set; }
    }
}
