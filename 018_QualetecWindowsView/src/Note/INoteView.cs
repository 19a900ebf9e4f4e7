/*
 * Mode-based note form with data binding that exposes its note control through Note.
 */
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Note
{
    public interface INoteView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding
    {
        INoteControl Note { get; }
    }
}
