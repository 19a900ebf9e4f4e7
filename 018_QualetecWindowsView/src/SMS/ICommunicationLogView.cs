/*
 * Declares the sent message log as a search view pairing date-based find criteria with a grid of
 * CommunicationLog rows, from which a row can be resent.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.SMS
{
    public interface ICommunicationLogView : ISearchView,
                                                IView,
                                                IFormHandler,
                                                ISuspendEvents, 
                                                ICustomPropertyHandler,
                                                ICustomActionHandler
    { 
        IFindSmsSentControl FindControl { get; }

        IMessageSentGrid Grid { get; }
    }
}
