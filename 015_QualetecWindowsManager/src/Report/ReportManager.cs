/*
 * Drives the report screens. The constructor registers a ReportFormHolder and CreateFormBuilder
 * always returns a ReportFormBuilder. Show either opens a print dialog or falls back to the base
 * display, depending on the ReportAction carried by the builder's ReportFormInformation. Preview,
 * print and email presenters come from methods that are not base overrides; each casts the command
 * info to the report info type it needs, so a different or null info reaches the presenter as
 * null.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presentation.Report;
using Qualetec.Windows.Presentation.Report.Forms;
using Qualetec.Windows.Presenter.Report;
using CommonCommandInfos = Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Report
{
    public class ReportManager : AutoManager, Contracts.IReportManager
    {
        /// <summary>
        /// Construct the form holder
        /// </summary>
        public ReportManager() : base(new ReportFormHolder())
        {
        }

        #region Overriden methods

        /// <summary>
        /// Report Form Creation
        /// </summary>
        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new ReportFormBuilder(formInfo);
        }
        public override void Show(FormBuilder formBuilder)
        {
            // FormInformation must be a ReportFormInformation; otherwise the as cast yields null
            // and reading ReportAction throws NullReferenceException.
            TordeMex.ReportAction reportAction = (formBuilder.FormInformation as ReportFormInformation).ReportAction;
            // Only PRINT_DIALOG bypasses base.Show; every other action goes through the base
            // display.
            if (reportAction == TordeMex.ReportAction.PRINT_DIALOG)
            {
                ShowPrintDialog(formBuilder);
            }
            else
            {
                base.Show(formBuilder);
            }
        }

        private void ShowPrintDialog(FormBuilder formBuilder)
        {
            // The builder must be a ReportFormBuilder, whose PrintDialog wrapper supplies both the
            // dialog and the document it prints.
            QualetecPrintDialog mPrintDialog = (formBuilder as ReportFormBuilder).PrintDialog;
            if (mPrintDialog.PrintDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The document prints only when the user confirms with OK; cancelling or closing
                // the dialog skips printing.
                mPrintDialog.PrintDialog.Document.Print();
            }
            // The dialog is disposed on both outcomes, after Print has returned.
            mPrintDialog.PrintDialog.Dispose();
        }
        #endregion

        public Presenter.IPresenter CreatePreviewPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new PreviewReportPresenter(command.FormBuilder.Form as View.Report.IPreviewReportView,
                                              commandInfo as CommonCommandInfos.ReportCommandInfo);
        }

        public Presenter.IPresenter CreatePrintPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // Unlike the preview and email presenters, the print presenter takes the whole command
            // rather than its form, so it needs no view from the builder.
            return new PrintReportPresenter(command,
                                            commandInfo as CommonCommandInfos.ReportCommandInfo);
        }

        public Presenter.IPresenter CreateEmailPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new EmailReportPresenter(command.FormBuilder.Form as View.Report.IEmailReportView, commandInfo as CommonCommandInfos.EmailReportCommandInfo);
        }
    }
}
