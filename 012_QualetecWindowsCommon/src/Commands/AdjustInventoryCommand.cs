/*
 * Opens a non-modal edit form, built as a tunnel form titled with the current form's name, and
 * runs an edit presenter in it. The five form-tracking overrides (IsOkToProceed,
 * IsCurrentlyRunning, UnRegisterForm, ActivateForm, RegisterForm) all identify the edit form by
 * this command's Key, or by the current form's Key when Key is Guid.Empty. CreatePresenter gets
 * the presenter from Manager and subscribes to its Executed and ItemExecuted events. Each handler
 * raises this command's Executed as a Modified change, turns off AllowCommit on the view and may
 * close the form. Locking goes to Manager, and Dispose detaches and disposes the presenter.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Args;
using Microsoft.Reporting.WinForms;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// Command for showing edit;
    /// </summary>
    public class AdjustInventoryCommand : ModeCommand
    {
        /// <summary>
        /// Occurs when the command is executed
        /// </summary>
        public override event EventHandler<CommandExecuteEventArgs> Executed;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdjustInventoryCommand"/> class.
        /// </summary>
        /// <param name="commandInfo">The command info.</param>
        public AdjustInventoryCommand(ICommandInfo commandInfo)
            : base(FormModal.No, commandInfo)
        {
        }

        /// <summary>
        /// Creates the form builder.
        /// </summary>
        /// <returns>FormBuilder with Edit form information</returns>
        protected override FormBuilder CreateFormBuilder()
        {
            // SavingType is set to CloseTalk here, and the presenter handlers read it to decide
            // whether to close the form after a save.
            return this.Manager.BuildForm(new FormInformation()
            {
                FormMode = FormMode.Edit,
                FormType = FormType.TunnelForm,
                Modal = this.FormModal,
                FormTitle = this.Manager.CurrentForm.FormName,
                SavingType = SavingType.CloseTalk
            }, this);
        }

        /// <summary>
        /// Key fallback used by all five tracking overrides: this command's Key when set, otherwise
        /// the current form's Key, so a command without its own Key acts on the current record.
        /// </summary>
        protected override bool IsOkToProceed()
        {
            if (this.Key != Guid.Empty)
            {
                return this.Manager.CurrentForm.IsOkToShowEditForm(this.Key);
            }
            else
            {
                return this.Manager.CurrentForm.IsOkToShowEditForm(this.Manager.CurrentForm.Key);
            }
        }

        /// <summary>
        /// Tells the base class whether an edit form for the resolved key is already open, using
        /// the same Key fallback as IsOkToProceed.
        /// </summary>
        protected override bool IsCurrentlyRunning()
        {
            if (Guid.Empty != this.Key)
            {
                return base.Manager.CurrentForm.IsCurrentlyRunning(base.Manager.CurrentForm.EditForm, this.Key);
            }
            else
            {
                return base.Manager.CurrentForm.IsCurrentlyRunning(base.Manager.CurrentForm.EditForm, base.Manager.CurrentForm.Key);
            }
        }

        /// <summary>
        /// Removes the form entry for the resolved key, so a later check no longer finds it
        /// running.
        /// </summary>
        protected override void UnRegisterForm()
        {
            if (this.Key != Guid.Empty)
            {
                base.Manager.CurrentForm.UnRegisterForm(base.Manager.CurrentForm.EditForm, this.Key);
            }
            else
            {
                base.Manager.CurrentForm.UnRegisterForm(base.Manager.CurrentForm.EditForm, base.Manager.CurrentForm.Key);
            }
        }

        /// <summary>
        /// Brings the already registered edit form for the resolved key to the front.
        /// </summary>
        protected override void ActivateForm()
        {
            if (this.Key != Guid.Empty)
            {
                base.Manager.CurrentForm.ActivateForm(base.Manager.CurrentForm.EditForm, this.Key);
            }
            else
            {
                base.Manager.CurrentForm.ActivateForm(base.Manager.CurrentForm.EditForm, base.Manager.CurrentForm.Key);
            }
        }

        /// <summary>
        /// Records the new form under the resolved key. This entry is what IsCurrentlyRunning and
        /// ActivateForm later look up.
        /// </summary>
        protected override void RegisterForm(System.Windows.Forms.Form form)
        {
            if (this.Key != Guid.Empty)
            {
                base.Manager.CurrentForm.RegisterForm(base.Manager.CurrentForm.EditForm, this.Key, form);
            }
            else
            {
                base.Manager.CurrentForm.RegisterForm(base.Manager.CurrentForm.EditForm, base.Manager.CurrentForm.Key, form);
            }
        }


        /// <summary>
        /// Creates the presenter.
        /// </summary>
        public override void CreatePresenter()
        {
            ((IModeView)FormBuilder.Form).UniqueId = this.Key;
            ((IModeView)FormBuilder.Form).FormMode = FormBuilder.FormInformation.FormMode;
            // The view gets its UniqueId and FormMode first, and then the presenter is created.
            // Both handlers attached here are removed again in Dispose.
            this.Presenter = this.Manager.CreateEditPresenter(this, this.CommandInfo);
            this.Presenter.Executed += new ExecuteItemHandler(Presenter_Executed);
            this.Presenter.ItemExecuted += new ExecuteItemHandler<ItemExecuteEventArgs>(Presenter_ItemExecuted);
        }

        /// <summary>
        /// Runs after the presenter saves. It forwards the id to Executed listeners as
        /// DataRowState.Modified, blocks further commits on the view, and closes the form when
        /// SavingType is CloseTalk, which is the value CreateFormBuilder sets.
        /// </summary>
        private void Presenter_Executed(System.Guid id)
        {
            // Executed is raised only when it has subscribers, which avoids a null delegate call.
            if (Executed != null)
            {
                Executed(this, new CommandExecuteEventArgs(id, DataRowState.Modified));
            }

            ((IModeView)FormBuilder.Form).AllowCommit = false;
            if (FormBuilder.FormInformation.SavingType == SavingType.CloseTalk)
            {
                ((Form)FormBuilder.Form).Close();
            }
        }

        /// <summary>
        /// Same steps as Presenter_Executed, except the event args can name a follow-up action. A
        /// CloseTalk follow-up closes the form and returns at once, so Close is not reached a
        /// second time below.
        /// </summary>
        private void Presenter_ItemExecuted(ItemExecuteEventArgs args)
        {
            if (Executed != null)
            {
                Executed(this, new CommandExecuteEventArgs(args.Id, DataRowState.Modified));
            }

            ((IModeView)FormBuilder.Form).AllowCommit = false;
            // Any follow-up other than CloseTalk falls through to the form's own SavingType check.
            if (args.CommandAfterExecuted != null)
            {
                if (args.CommandAfterExecuted == SavingType.CloseTalk)
                {
                    ((Form)FormBuilder.Form).Close();
                    return;
                }
            }

            // Reached when no CloseTalk follow-up was given; the form's SavingType then decides.
            if (FormBuilder.FormInformation.SavingType == SavingType.CloseTalk)
            {
                ((Form)FormBuilder.Form).Close();
            }
        }

        /// <summary>
        /// Passes the lock request to Manager and returns its result for lockableId.
        /// </summary>
        protected override bool AquireLock(Guid lockableId)
        {
            return Manager.AquireLock(lockableId);
        }

        protected override void ProcessLockPolicy(Guid lockableId)
        {
            Manager.ProcessLockPolicy(lockableId);
        }

        protected override void ReleaseLock(Guid lockableId)
        {
            Manager.ReleaseLock(lockableId);
        }


        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only when disposing explicitly are both handlers detached, the presenter disposed
            // and the field cleared, and this happens before the base cleanup runs.
            if (disposing)
            {
                this.Presenter.Executed -= Presenter_Executed;
                this.Presenter.ItemExecuted -= Presenter_ItemExecuted;
                this.Presenter.Dispose();
                this.Presenter = null;
            }
            base.Dispose(disposing);
        }
    }
}
