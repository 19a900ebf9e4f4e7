/*
 * Defines a mode-aware, bindable invoice template screen that exposes its editor control.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Template
{
    public interface IInvoiceTemplateView : IModeView,IControlDataBinding
    {
        IInvoiceTemplateControl TemplateControl { get;}

    }
}
