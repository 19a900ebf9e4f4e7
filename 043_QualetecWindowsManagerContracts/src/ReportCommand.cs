/*
 * Defines a command that opens a report form and picks the report manager's preview, print or
 * e-mail presenter from the ReportAction in its command information. The form is built in general
 * mode and receives that same action.
 */
using System;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Contracts
{
    /// <summary>
    /// Opens a report on the report manager to preview, print or e-mail it, as the command
    /// information's ReportAction says.
    /// </summary>
    public class ReportCommand : ModeCommand
    {
        /// <summary>
        /// A fresh key per instance, so each report command gets its own form key.
        /// </summary>
        private readonly Guid _formKey = Guid.NewGuid();

        public ReportCommand(FormModal formModal, ReportCommandInfo commandInfo)
            : base(formModal, commandInfo)
        {
            SavingType = SavingType.SaveAndClose;
        }

        /// <summary>
        /// Casts the stored command information back to ReportCommandInfo; the constructor accepts
        /// only that type, which the cast depends on.
        /// </summary>
        private ReportCommandInfo ReportInfo
        {
            get { return (ReportCommandInfo)CommandInfo; }
        }

        protected override Guid FormKey
        {
            get { return _formKey; }
        }

        protected override FormBuilder CreateFormBuilder()
        {
            return BuildForm(FormMode.General, new ReportFormInformation { FormType = FormType.General, ReportAction = ReportInfo.ReportAction });
        }

        public override void CreatePresenter()
        {
            var manager = (IReportManager)Manager;
            // Print and Email pick their own presenters; every other ReportAction value falls to
            // the default branch and gets the preview presenter.
            switch (ReportInfo.ReportAction)
            {
                case TordeMex.ReportAction.Print:
                    SetPresenter(manager.CreatePrintPresenter(this, CommandInfo));
                    break;
                case TordeMex.ReportAction.Email:
                    SetPresenter(manager.CreateEmailPresenter(this, CommandInfo));
                    break;
                default:
                    SetPresenter(manager.CreatePreviewPresenter(this, CommandInfo));
                    break;
            }
        }
    }
}
