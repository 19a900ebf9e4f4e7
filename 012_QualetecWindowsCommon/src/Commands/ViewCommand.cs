/*
 * Opens a record's form in View mode, registered in the holder's ViewForm map under the record id,
 * so a view and an edit of the same record occupy separate entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// Opens the manager's form on a record read-only, through its edit presenter.
    /// </summary>
    public class ViewCommand : ModeCommand
    {
        public ViewCommand(ICommandInfo commandInfo, FormModal formModal = FormModal.Normal)
            : base(formModal, commandInfo)
        {
            Key = commandInfo.UniqueId;
        }

        protected override DataRowState RowState
        {
            // Executed events from this command carry Unchanged as their row state.
            get { return DataRowState.Unchanged; }
        }

        protected override Dictionary<Guid, Form> Forms
        {
            get { return Manager.CurrentForm.ViewForm; }
        }

        protected override FormBuilder CreateFormBuilder()
        {
            return BuildForm(FormMode.View);
        }

        protected override bool IsOkToProceed()
        {
            return Manager.CurrentForm.IsOkToShowViewForm(FormKey);
        }

        public override void CreatePresenter()
        {
            // Reuses the edit presenter; the View mode that SetPresenter gives the view is what
            // sets this form apart.
            SetPresenter(Manager.CreateEditPresenter(this, CommandInfo));
        }
    }
}
