/*
 * Contract for an import manager that combines the auto and window manager roles and builds a
 * presenter from a Command.
 */
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IImportProductManager : IAutoManager, IWindowManager
    {
        IPresenter CreatePresenter(Command command);
    }
}
