/*
 * Paged grid of invoice summaries that exposes the selected row, a SelectionChanged event and five
 * row actions: receive payment, issue payment, credit note, link to customer and duplicate. Each
 * action is paired with a write-only Allow switch.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Invoice
{
    public interface IInvoiceGrid : IGridControl<InvoiceSummary>, IPagedControl
    {
        event EventHandler SelectionChanged;
        event EventHandler ReceivePayment;
        event EventHandler IssuePayment;
        event EventHandler CreateCreditNote;
        event EventHandler LinkToCustomer;
        event EventHandler Duplicate;
        InvoiceSummary SelectedInvoice { get; }
        bool AllowReceivePayment { set; }
        bool AllowIssuePayment { set; }
        bool AllowCreateCreditNote { set; }
        bool AllowLinkToCustomer { set; }
        bool AllowDuplicate { set; }
    }
}
