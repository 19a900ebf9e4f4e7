/*
 * Adds a new report template for the report that CommandInfo.UniqueId identifies. When data is
 * initialized, it fetches that report's default template and uses the report's built-in RDLC
 * layout if the template has no stored content. On save, ProcessDataTobeSaved builds a fresh
 * template from the default and the typed description, and Execute sends it to the report service.
 * OnSaved then opens the template in the report designer and announces the new record. Execute
 * relies on ProcessDataTobeSaved having replaced ReportTemplate first.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Reporting;

namespace Qualetec.Windows.Presenter.Report
{
    public class AddReportTemplatePresenter : ReportTemplatePresenter
    {
        /// <summary>
        /// Supplies the report id and layout bytes for every new template; it is set in
        /// InitializeData and must be set before ProcessDataTobeSaved runs.
        /// </summary>
        private ReportTemplate _defaultReportTemplate;

        public AddReportTemplatePresenter(Command command, ReportTemplateCommandInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        public override event ExecuteItemHandler Executed;

        public override void PreparePresenter()
        {
            SetTitle();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            InitializeDefaultReportTemplate();
            View.ReportTemplateControl.InitialFocus();
            base.InitializeData();
        }

        private void InitializeDefaultReportTemplate()
        {
            _defaultReportTemplate = GetDefaultReportTemplate();
        }

        private ReportTemplate GetDefaultReportTemplate()
        {
            var defaultReportTemplate = GetReportTemplate(CommandInfo.UniqueId);

            // With no stored content, the layout is read from the file named after the report:
            // ReportName "Invoice" reads "Invoice.rdlc".
            if(defaultReportTemplate.ReportContent == null)
            {
                defaultReportTemplate.ReportContent = Utilities.StreamToBytes(ReportBuilder.GetReportStream(string.Format("{0}.rdlc",(defaultReportTemplate.ReportName))));
            }

            return defaultReportTemplate;
            
        }

        protected override bool Execute()
        {
            var response = Agent.ReportService.AddReportTemplate(new AddReportTemplateRequest
                                                                     {
                                                                         ReportTemplate = ReportTemplate
                                                                     });

            if(!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message,"Unable to save report template");
            }

            return response.Success;
        }

        protected override void ProcessDataTobeSaved()
        {
            // A new object rather than the default, so the default template itself is never sent;
            // only its id and layout, plus the description, are copied.
            ReportTemplate = ReportTemplate.CreateNew();

            ReportTemplate.ReportId = _defaultReportTemplate.ReportId;
            ReportTemplate.ReportDescription = View.ReportTemplateControl.ReportDesciption;
            ReportTemplate.ReportContent = _defaultReportTemplate.ReportContent;
            
        }


        protected override void OnSaved()
        {
            LaunchReportInReportBuilder(ReportTemplate);
            // Raised only when there are subscribers, passing just the saved template's id.
            if(Executed != null)
            {
                Executed(ReportTemplate.Id);
            }

            NotifyChanged(RecordState.Add);
        }


        protected override void SetTitle()
        {
            View.Title = "Add Report Template";
        }
    }
}
