/*
 * Defines the template management search screen. It has one criteria control and three grids, for
 * quote, work order and invoice templates, selected through the TemplateTab enum. The counters and
 * permissions are write-only, and TabSelectionChanged reports switches between tabs.
 */
using System;

namespace Qualetec.Windows.View.Template
{
    #region Search View

    public interface IManageTemplateView : Qualetec.Windows.Interfaces.ISearchView
    {
        event EventHandler TabSelectionChanged;
        IFindTemplateControl FindTemplateControl { get; }
        IQuoteTemplateGrid QuoteTemplateGrid { get;}
        IWorkOrderTemplateGrid WorkOrderTemplateGrid { get; }

        IInvoiceTemplateGrid InvoiceTemplateGrid { get; }

        /// <summary>
        /// This is the only read-write state on the view, so callers can both read which tab is
        /// active and switch to another one.
        /// </summary>
        TemplateTab SelectedTab { get;set;}
        /// <summary>
        /// Write-only counts for each tab, for display.
        /// </summary>
        int QuoteCounter { set;}
        int WorkOrderCounter { set;}
        int InvoiceCounter { set;}

        bool AllowEdit{ set;}
        bool AllowDelete{ set;}
    }

    #endregion

    /// <summary>
    /// Values are Quote = 0, WorkOrder = 1 and Invoice = 2, in declaration order, so reordering
    /// them changes any stored integer.
    /// </summary>
    public enum TemplateTab
    {
        Quote,WorkOrder,Invoice
    }

  

}
