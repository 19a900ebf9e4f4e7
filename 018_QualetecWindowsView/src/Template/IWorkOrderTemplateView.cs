/*
 * Defines a mode-aware, bindable work order template screen that exposes its editor.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Template
{
    public interface IWorkOrderTemplateView : IModeView,IControlDataBinding
    {
        IWorkOrderTemplateControl TemplateControl { get;}

    }
}
