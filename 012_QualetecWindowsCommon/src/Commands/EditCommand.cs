using System;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// Opens the manager's form on a record for editing, holding the record's lock while it is
    /// open; when another user holds the lock the record opens for viewing instead.
    /// </summary>
    public class EditCommand : ModeCommand
    {
        public EditCommand(ICommandInfo commandInfo, FormModal formModal = FormModal.Normal, SavingType savingType = SavingType.SaveAndRemainOpen)
            : base(formModal, commandInfo)
        {
            Key = commandInfo.UniqueId;
            SavingType = savingType;
        }

        protected override FormBuilder CreateFormBuilder()
        {
            return BuildForm(FormMode.Edit);
        }

        protected override bool IsOkToProceed()
        {
            return Manager.CurrentForm.IsOkToShowEditForm(FormKey);
        }

        public override void CreatePresenter()
        {
            SetPresenter(Manager.CreateEditPresenter(this, CommandInfo));
        }

        protected override bool AquireLock(Guid lockableId)
        {
            return Manager.AquireLock(lockableId);
        }

        protected override void ProcessLockPolicy(Guid lockableId)
        {
            Manager.ProcessLockPolicy(lockableId, CommandInfo);
        }

        protected override void ReleaseLock(Guid lockableId)
        {
            Manager.ReleaseLock(lockableId);
        }
    }
}
