/*
 * Edits the description of an existing report template. InitializeData loads the template that
 * CommandInfo.UniqueId identifies and shows its description. On save only the description is
 * copied back, and Execute sends the whole loaded template as an update; a failed response shows a
 * warning and returns false. OnSaved then reopens the template in the report designer, raises
 * Executed with its id and notifies listeners of an edit.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Presenter.Report
{
    public class EditReportTemplatePresenter :ReportTemplatePresenter
    {
        public EditReportTemplatePresenter(Command command, ReportTemplateCommandInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        public override event ExecuteItemHandler Executed;

        protected override void InitializeData()
        {
            ReportTemplate = GetReportTemplate(CommandInfo.UniqueId);
            
            // Filled here so the dialog opens showing the stored text.
            View.ReportTemplateControl.ReportDesciption = ReportTemplate.ReportDescription;
            base.InitializeData();
        }

        protected override bool Execute()
        {
            var response = Agent.ReportService.UpdateReportTemplate(new UpdateReportTemplateRequest
            {
                ReportTemplate = ReportTemplate
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save report template");
            }

            return response.Success;
        }

        protected override void ProcessDataTobeSaved()
        {
            // All other fields, including the layout bytes, keep the values loaded in
            // InitializeData.
            ReportTemplate.ReportDescription = View.ReportTemplateControl.ReportDesciption;
        }


        protected override void OnSaved()
        {
            LaunchReportInReportBuilder(ReportTemplate);
            if(Executed!=null)
            {
                Executed(ReportTemplate.Id);
            }
            NotifyChanged(RecordState.Edit);
        }


        protected override void SetTitle()
        {
            View.Title = "Edit Report Template";
        }
    }
}
