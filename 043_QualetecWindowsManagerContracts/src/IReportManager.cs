/*
 * Declares the report manager with three presenter factories, for preview, print and e-mail, each
 * given the command and its command information.
 */
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Manager.Contracts
{
    public interface IReportManager : IAutoManager, IWindowManager
    {
        IPresenter CreatePreviewPresenter(Command command, ICommandInfo commandInfo);

        IPresenter CreatePrintPresenter(Command command, ICommandInfo commandInfo);

        IPresenter CreateEmailPresenter(Command command, ICommandInfo commandInfo);
    }
}
