/*
 * Declares the SMS manager: one factory takes a command with SMS command information, the other
 * takes only a command and builds the sent-message presenter.
 */
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Manager.Contracts
{
    public interface ISmsManager : IAutoManager, IWindowManager
    {
        IPresenter CreateSmsPresenter(Command command, SmsCommandInfo commandInfo);

        IPresenter CreateSmsSentPresenter(Command command);
    }
}
