/*
 * Builds a manager's general screen as a FormType.General form in General mode, titled with the
 * holder's form name. Registration, activation, removal and the running check all use one entry:
 * the holder's EditForm map under the holder's own key. Subclasses supply the presenter through
 * CreatePresenter.
 */
using System.Windows.Forms;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Manager;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// Opens a manager's one screen that is neither a record nor a search (an import, say);
    /// subclasses create its presenter.
    /// </summary>
    public abstract class GeneralCommand : Command
    {
        protected GeneralCommand(FormModal formModal = FormModal.Normal, ICommandInfo commandInfo = null)
            : base(formModal, commandInfo)
        {
        }

        protected override FormBuilder CreateFormBuilder()
        {
            return Manager.BuildForm(new FormInformation
            {
                FormMode = FormMode.General,
                FormType = FormType.General,
                Modal = FormModal,
                FormTitle = Manager.CurrentForm.FormName
            }, this);
        }

        /// <summary>
        /// Checks the same EditForm entry that RegisterForm fills, under the holder's key, which is
        /// also the entry a ModeCommand falls back to when it has no record id.
        /// </summary>
        protected override bool IsCurrentlyRunning()
        {
            return Manager.CurrentForm.IsCurrentlyRunning(Manager.CurrentForm.EditForm, Manager.CurrentForm.Key);
        }

        protected override void RegisterForm(Form form)
        {
            Manager.CurrentForm.RegisterForm(Manager.CurrentForm.EditForm, Manager.CurrentForm.Key, form);
        }

        protected override void UnRegisterForm()
        {
            Manager.CurrentForm.UnRegisterForm(Manager.CurrentForm.EditForm, Manager.CurrentForm.Key);
        }

        protected override void ActivateForm()
        {
            Manager.CurrentForm.ActivateForm(Manager.CurrentForm.EditForm, Manager.CurrentForm.Key);
        }

        /// <summary>
        /// Disposes the presenter before the base and clears it, so a second dispose skips it;
        /// unlike ModeCommand, no presenter events were hooked here to unhook.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Presenter != null)
            {
                Presenter.Dispose();
                Presenter = null;
            }
            base.Dispose(disposing);
        }
    }
}
