/*
 * Coordinates forms for commands: Execute takes a Command, BuildForm returns a FormBuilder that
 * Show and PreparePlugin both accept, and the presenter factories return IPresenter for add, edit,
 * search and select, some taking command information.
 */
using System;

using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Interfaces
{
    public interface IWindowManager
    {
        #region Properties

        FormHolder CurrentForm { get; }

        #endregion Properties

        #region Methods

        void Execute(Command command);

        /// <summary>
        /// The command defaults to null, so a form can be built from form information alone.
        /// </summary>
        FormBuilder BuildForm(IFormInformation formInfo, Command command = null);

        void Show(FormBuilder FormBuilder);

        IPresenter CreateAddPresenter(Command command);

        IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo);

        IPresenter CreateEditPresenter(Command command);

        IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo);

        IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo);

        IPresenter CreateSelectPresenter(Command command, ICommandInfo commandInfo);

        void PreparePlugin(FormBuilder FormBuilder);

        void ReleaseProvider();

        #endregion Methods

        #region Lock

        /// <summary>
        /// Only AquireLock returns a result, a bool; ReleaseLock and both ProcessLockPolicy
        /// overloads return nothing, and each takes the lockable item's Guid.
        /// </summary>
        bool AquireLock(Guid lockableId);

        void ReleaseLock(Guid lockableId);

        void ProcessLockPolicy(Guid lockableId);

        void ProcessLockPolicy(Guid lockableId, ICommandInfo commandInfo);

        #endregion Lock
    }
}
