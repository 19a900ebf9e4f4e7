/*
 * Declares the template edit form, adding the SmsTemplate detail control to the mode, form,
 * suspend, custom property and action and data binding contracts.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsTemplateView : IModeView, 
                                        IView,
                                        IFormHandler,
                                        ISuspendEvents, 
                                        ICustomPropertyHandler,
                                        ICustomActionHandler,
                                        IControlDataBinding
    { 
        ISmsTemplateControl SmsTemplate { get; }
    }
}
