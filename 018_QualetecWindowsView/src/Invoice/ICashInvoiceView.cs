/*
 * Cash invoice form whose InvoiceControl hides the IInvoiceView member and returns the cash-sale
 * control type instead.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Invoice
{
   public interface ICashInvoiceView : IInvoiceView, IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
       ICashSalesInvoiceControl InvoiceControl { get; }
    }
}
