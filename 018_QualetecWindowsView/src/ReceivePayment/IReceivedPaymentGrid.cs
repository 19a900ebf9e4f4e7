/*
 * Declares the paged list of PaymentSummary rows, exposing the current row, a selection change
 * event and setter-only edit and delete switches.
 */
using System;
using System.ComponentModel;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.ReceivePayment
{
    public interface IReceivedPaymentGrid : IGridControl<PaymentSummary>, ISynchronizeInvoke, IControlDataBinding, IPagedControl
    { 
        event EventHandler SelectionChanged;

        PaymentSummary SelectedPayment { get; }

        bool AllowEdit { set; }

        bool AllowDelete { set; }
    }
}
