/*
 * Builds the manager's search form, registered, activated and checked in the holder's SearchForm
 * map under the holder's own key rather than a record id. SelectCommand overrides FormMode and
 * Forms, so the same path serves select screens through the SelectForm map and FormType.Select.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Manager;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// Opens the manager's search screen; there is one per manager, held under the holder's key,
    /// and opening it again brings the open one forward.
    /// </summary>
    public class SearchCommand : Command
    {
        public SearchCommand(FormModal formModal = FormModal.Normal, ICommandInfo pCommandInfo = null)
            : base(formModal, pCommandInfo)
        {
        }

        /// <summary>
        /// Virtual so a subclass can switch to Select; CreateFormBuilder derives the form type from
        /// this value.
        /// </summary>
        protected virtual FormMode FormMode
        {
            get { return FormMode.Search; }
        }

        protected virtual Dictionary<System.Guid, Form> Forms
        {
            get { return Manager.CurrentForm.SearchForm; }
        }

        protected override FormBuilder CreateFormBuilder()
        {
            // Example: FormMode.Search gives FormType.Search; FormMode.Select, as SelectCommand
            // returns, gives FormType.Select; any other override also falls to Search.
            return Manager.BuildForm(new FormInformation
            {
                FormMode = FormMode,
                FormType = FormMode == FormMode.Select ? FormType.Select : FormType.Search,
                Modal = FormModal,
                FormTitle = Manager.CurrentForm.FormName
            }, this);
        }

        protected override bool IsCurrentlyRunning()
        {
            return Manager.CurrentForm.IsCurrentlyRunning(Forms, Manager.CurrentForm.Key);
        }

        protected override void RegisterForm(Form form)
        {
            Manager.CurrentForm.RegisterForm(Forms, Manager.CurrentForm.Key, form);
        }

        protected override void UnRegisterForm()
        {
            Manager.CurrentForm.UnRegisterForm(Forms, Manager.CurrentForm.Key);
        }

        protected override void ActivateForm()
        {
            Manager.CurrentForm.ActivateForm(Forms, Manager.CurrentForm.Key);
        }

        /// <summary>
        /// Sets Presenter directly, unlike ModeCommand's SetPresenter, so no view mode, record id
        /// or Executed handlers are wired here.
        /// </summary>
        public override void CreatePresenter()
        {
            Presenter = Manager.CreateSearchPresenter(this, CommandInfo);
        }

        /// <summary>
        /// Releases the presenter once and clears it; a later dispose finds it null.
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
