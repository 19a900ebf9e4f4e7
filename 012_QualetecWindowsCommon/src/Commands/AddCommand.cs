using System;
using System.Data;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Forms;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// Opens the manager's form for a new record. After a save the saving type decides what
    /// follows: SaveAndNew raises SaveAndNew for the presenter to start another record,
    /// SaveAndClose closes the form, and SaveAndRemainOpen reopens the saved record for editing, as does a save the
    /// presenter makes itself (before a first line) under SaveAndClose; the edit form keeps that saving type, and
    /// only the user's own Save closes it.
    /// </summary>
    public class AddCommand : ModeCommand
    {
        /// <summary>
        /// Each add form is held under a key of its own, since it has no record id yet.
        /// </summary>
        private readonly Guid _formKey = Guid.NewGuid();

        public event EventHandler SaveAndNew;

        public AddCommand()
            : this(FormModal.Normal)
        {
        }

        public AddCommand(FormModal formModal)
            : this(SavingType.SaveAndRemainOpen, formModal, null)
        {
        }

        public AddCommand(SavingType savingType, FormModal formModal, ICommandInfo commandInfo)
            : base(formModal, commandInfo)
        {
            SavingType = savingType;
        }

        protected override Guid FormKey
        {
            get { return _formKey; }
        }

        protected override DataRowState RowState
        {
            get { return DataRowState.Added; }
        }

        protected override FormBuilder CreateFormBuilder()
        {
            return BuildForm(FormMode.Add);
        }

        protected override bool IsOkToProceed()
        {
            return Manager.CurrentForm.IsOkToShowAddForm();
        }

        protected override bool IsCurrentlyRunning()
        {
            return false;
        }

        public override void CreatePresenter()
        {
            SetPresenter(Manager.CreateAddPresenter(this, CommandInfo));
        }

        protected override void OnExecuted(Guid id, SavingType? commandAfterExecuted)
        {
            SavingType savingType = FormBuilder.FormInformation.SavingType;
            if (commandAfterExecuted == SavingType.SaveAndClose || (savingType == SavingType.SaveAndClose && IsUserSave)
                || id == Guid.Empty || (savingType == SavingType.SaveAndNew && SaveAndNew != null))
            {
                base.OnExecuted(id, commandAfterExecuted);
                if (savingType == SavingType.SaveAndNew && SaveAndNew != null)
                    SaveAndNew(this, EventArgs.Empty);
                return;
            }

            // The record exists now: the form gives way to an edit form of it.
            RaiseExecuted(id);
            ICommandInfo commandInfo = CommandInfo ?? new CommandInfo();
            commandInfo.UniqueId = id;
            var manager = Manager;
            FormModal formModal = FormModal;
            var edit = new EditCommand(commandInfo, formModal, savingType) { OnlyUserSaveCloses = true };
            FormBuilder.FormClosed += (s, e) => manager.Execute(edit);
            FormBuilder.Form.Close();
        }
    }
}
