using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Qualetec.Windows.Args;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// Base of the commands that open a record's form (add, edit, view), held in the holder's
    /// Forms under FormKey. The presenter's Executed and ItemExecuted are passed on as the
    /// command's Executed; after a save the commit button is disabled, and the form closes when
    /// the saving type (the form's, or the one the presenter names for what follows) is
    /// SaveAndClose.
    /// </summary>
    public abstract class ModeCommand : Command
    {
        public override event EventHandler<CommandExecuteEventArgs> Executed;

        protected ModeCommand(FormModal formModal, ICommandInfo commandInfo)
            : base(formModal, commandInfo)
        {
        }

        public SavingType SavingType { get; protected set; }

        /// <summary>
        /// Set on the edit form that replaces an add form: only the user's own Save closes it under SaveAndClose.
        /// </summary>
        internal bool OnlyUserSaveCloses { get; set; }

        /// <summary>
        /// True unless the save is one the presenter makes itself (before a first line), not the user's own.
        /// </summary>
        protected bool IsUserSave
        {
            get
            {
                var form = FormBuilder.Form as Qualetec.Windows.Forms.QualetecFormMode;
                return form == null || form.IsCommitting;
            }
        }

        /// <summary>
        /// The form's entry in the holder: the record's id, or the holder's own key for a screen
        /// that shows no single record.
        /// </summary>
        protected virtual Guid FormKey
        {
            get { return Key != Guid.Empty ? Key : Manager.CurrentForm.Key; }
        }

        protected virtual Dictionary<Guid, Form> Forms
        {
            get { return Manager.CurrentForm.EditForm; }
        }

        protected override bool IsCurrentlyRunning()
        {
            return Manager.CurrentForm.IsCurrentlyRunning(Forms, FormKey);
        }

        protected override void RegisterForm(Form form)
        {
            Manager.CurrentForm.RegisterForm(Forms, FormKey, form);
        }

        protected override void UnRegisterForm()
        {
            Manager.CurrentForm.UnRegisterForm(Forms, FormKey);
        }

        protected override void ActivateForm()
        {
            Manager.CurrentForm.ActivateForm(Forms, FormKey);
        }

        protected virtual DataRowState RowState
        {
            get { return DataRowState.Modified; }
        }

        protected FormBuilder BuildForm(FormMode formMode, FormInformation formInfo = null)
        {
            formInfo = formInfo ?? new FormInformation { FormType = FormType.Mode };
            formInfo.FormMode = formMode;
            formInfo.Modal = FormModal;
            formInfo.FormTitle = Manager.CurrentForm.FormName;
            formInfo.SavingType = SavingType;
            return Manager.BuildForm(formInfo, this);
        }

        /// <summary>
        /// Gives the view its mode and record id, then takes the presenter created for it.
        /// </summary>
        protected void SetPresenter(IPresenter presenter)
        {
            var view = FormBuilder.Form as IModeView;
            if (view != null)
            {
                view.FormMode = FormBuilder.FormInformation.FormMode;
                view.UniqueId = Key;
            }
            Presenter = presenter;
            Presenter.Executed += Presenter_Executed;
            Presenter.ItemExecuted += Presenter_ItemExecuted;
        }

        private void Presenter_Executed(Guid id)
        {
            OnExecuted(id, null);
        }

        private void Presenter_ItemExecuted(ItemExecuteEventArgs args)
        {
            OnExecuted(args.Id, args.CommandAfterExecuted);
        }

        protected virtual void OnExecuted(Guid id, SavingType? commandAfterExecuted)
        {
            RaiseExecuted(id);
            var view = FormBuilder.Form as IModeView;
            if (view != null)
                view.AllowCommit = false;
            if (commandAfterExecuted == SavingType.SaveAndClose
                || (FormBuilder.FormInformation.SavingType == SavingType.SaveAndClose && (!OnlyUserSaveCloses || IsUserSave)))
            {
                FormBuilder.Form.Close();
            }
        }

        protected void RaiseExecuted(Guid id)
        {
            if (Executed != null)
            {
                Executed(this, new CommandExecuteEventArgs(id, RowState));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Presenter != null)
            {
                Presenter.Executed -= Presenter_Executed;
                Presenter.ItemExecuted -= Presenter_ItemExecuted;
                Presenter.Dispose();
                Presenter = null;
            }
            base.Dispose(disposing);
        }
    }
}
