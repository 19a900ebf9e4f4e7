/*
 * Describes a mode-aware document form that takes part in data binding and exposes its document
 * editor.
 */
namespace Qualetec.Windows.View.Document
{
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IDocumentView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        IDocumentControl Document { get; }

    }
}
