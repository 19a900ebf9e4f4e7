/*
 * Invoice search form that pairs the find control with the invoice grid. It raises the same five
 * row actions as the grid. It has write-only Allow switches for edit, delete and each of those
 * five actions.
 */
using System;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Invoice
{
    public interface IManageInvoiceView : ISearchView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        event EventHandler CreateCreditNote;
        event EventHandler ReceivePayment;
        event EventHandler IssuePayment;
        event EventHandler LinkToCustomer;
        event EventHandler Duplicate;

        IFindInvoiceControl FindInvoiceControl { get; }
        IInvoiceGrid InvoiceGrid { get; }
        bool AllowEdit { set; }
        bool AllowDelete { set; }

        bool AllowReceivePayment { set; }
        bool AllowIssuePayment { set; }
        bool AllowCreateCreditNote { set; }
        bool AllowLinkToCustomer { set; }
        bool AllowDuplicate { set; }
    }
}
