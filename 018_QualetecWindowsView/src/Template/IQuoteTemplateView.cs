/*
 * Defines a mode-aware, bindable quote template screen that exposes its editor control.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Template
{
    public interface IQuoteTemplateView : IModeView, IControlDataBinding
    {
        IQuoteTemplateControl TemplateControl {get;}

    }
}
