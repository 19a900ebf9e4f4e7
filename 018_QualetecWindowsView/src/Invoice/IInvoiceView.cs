/*
 * Invoice editing form that raises credit note, receive payment, issue payment and
 * link-to-customer events. Allow switches exist for three of these actions and Display switches
 * for three, all write-only; LinkToCustomer has no Allow switch, and ReceivePayment has no Display
 * switch. ReportTemplateId is a write-only nullable id.
 */
using System;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Invoice
{
    public interface IInvoiceView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        event EventHandler CreateCreditNote;
        event EventHandler ReceivePayment;
        event EventHandler IssuePayment;
        event EventHandler LinkToCustomer;

        bool AllowReceivePayment { set; }
        bool AllowIssuePayment { set; }
        bool AllowCreateCreditNote { set; }

        bool DisplayIssuePayment { set; }
        bool DisplayCreateCreditNote { set; }
        bool DisplayLinkToCustomer { set; }

        IInvoiceControl InvoiceControl { get; }
        bool AllowModifyField { set; }
        Guid? ReportTemplateId { set; }
    }
}
