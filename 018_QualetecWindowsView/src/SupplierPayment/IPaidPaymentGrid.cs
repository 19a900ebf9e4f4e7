/*
 * Defines a bindable, paged grid of payment summaries that raises SelectionChanged and exposes the
 * row currently selected.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.SupplierPayment
{
    public interface IPaidPaymentGrid : IGridControl<PaymentSummary>,
        IControlDataBinding,IPagedControl
    {
        event EventHandler SelectionChanged;

        PaymentSummary SelectedPayment { get;}

        /// <summary>
        /// Write-only: callers can turn editing on or off but cannot read the setting back through
        /// this interface.
        /// </summary>
        bool AllowEdit {set;}
    }
}
