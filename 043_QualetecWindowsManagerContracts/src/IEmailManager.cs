/*
 * Declares the e-mail manager, which adds to the two base manager interfaces a factory for the
 * presenter of an e-mail command.
 */
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Manager.Contracts
{
    public interface IEmailManager : IAutoManager, IWindowManager
    {
        IPresenter CreateEmailPresenter(Command command, ICommandInfo commandInfo);
    }
}
