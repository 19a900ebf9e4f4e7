using System.Collections.Generic;
using System.Windows.Forms;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.Commands
{
    /// <summary>
    /// Opens the manager's select screen as a dialog; the presenter puts the chosen value in
    /// SelectedValue, which the caller reads once Execute returns.
    /// </summary>
    public class SelectCommand<T> : SearchCommand
    {
        public SelectCommand(ICommandInfo commandInfo = null)
            : base(FormModal.Dialog, commandInfo)
        {
        }

        public T SelectedValue { get; set; }

        protected override FormMode FormMode
        {
            get { return FormMode.Select; }
        }

        protected override Dictionary<System.Guid, Form> Forms
        {
            get { return Manager.CurrentForm.SelectForm; }
        }

        public override void CreatePresenter()
        {
            Presenter = Manager.CreateSelectPresenter(this, CommandInfo);
        }
    }
}
