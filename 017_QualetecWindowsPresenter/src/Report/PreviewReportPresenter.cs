/*
 * Shows a report preview whose layout template the user can switch. The base preparation prepares
 * the view and then calls InitializeData. That binds the view's own LocalReport, builds the report
 * through the builder, sets the title and loads the templates stored for the report id. The
 * selection-changed handler is attached only after that. Each later selection looks up the chosen
 * template in the cached array, rebuilds the report with copied event arguments and refreshes the
 * view. Dispose detaches the handler and drops the cache before base disposal.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Report;
using Microsoft.Reporting.WinForms;

namespace Qualetec.Windows.Presenter.Report
{
    public class PreviewReportPresenter : ReportPresenter<IPreviewReportView>
    {
        /// <summary>
        /// Templates returned for the current report id. They are filled only when the lookup
        /// succeeds and are read by ReCreateReport to map a selected id to a template.
        /// </summary>
        private ReportTemplate[] _reportTemplates;

        public PreviewReportPresenter(IPreviewReportView view, ReportCommandInfo commandInfo)
            : base(view, commandInfo)
        { 
        }
        
        #region Presenter Overrides

        public override void PreparePresenter()
        {
            base.PreparePresenter();
            // Attaching after base.PreparePresenter means the first SelectedReportTemplateId
            // assignment, made during InitializeData, does not reach
            // View_ReportTemplateSelectionChanged.
            AddEventHandlers();
        }

        protected override void InitializeData()
        {
            // Must be set before CreateReport, which copies LocalReport into the event arguments
            // handed to the builder.
            LocalReport = View.Report;
            CreateReport();

            View.Title = CommandInfo.ReportEventArgs.ReportName;

            InitializeReportTemplates();
        }

        #endregion

        #region Private Methods

        private void AddEventHandlers()
        {
            View.ReportTemplateSelectionChanged += View_ReportTemplateSelectionChanged;
        }

        private void RemoveEventHandlers()
        {
            View.ReportTemplateSelectionChanged -= View_ReportTemplateSelectionChanged;
        }

        private void InitializeReportTemplates()
        {
            var response = Agent.ReportService.FindReportTemplate(new FindReportTemplateRequest
                                   {
                                       ReportId = CommandInfo.ReportEventArgs.ReportId
                                   });
            
            if (response.Success)
            {
                _reportTemplates = response.ReportTemplates;
                View.BindReportTemplate(response.ReportTemplates);
                // Preselects the template the command was opened with.
                View.SelectedReportTemplateId = CommandInfo.ReportEventArgs.ReportTemplate.Id;
            }
        }

        private void View_ReportTemplateSelectionChanged(object sender, EventArgs e)
        {
            var reportTemplateId = View.SelectedReportTemplateId;
            // A null selection leaves the current report as it is.
            if (reportTemplateId.HasValue)
            {
                ReCreateReport(reportTemplateId.Value);
                View.RefreshReport();
            }
        }

        private void ReCreateReport(Guid reportTemplateId)
        {
            // If the id is not in the cached array, rt is null and that null is passed on as the
            // template.
            var rt = _reportTemplates.FirstOrDefault(r => r.Id.Equals(reportTemplateId));
            var oldEventArgs = CommandInfo.ReportEventArgs;
            // A fresh arguments object is built so that only the template differs. The id, data,
            // translator, report, name and search criteria are copied from the command's
            // arguments, which are not modified.
            var re = new Common.Events.ReportEventArgs(CommandInfo.ReportEventArgs.ReportId, rt,
                oldEventArgs.Data, oldEventArgs.Translator)
                {
                    Report = oldEventArgs.Report,
                    ReportName = oldEventArgs.ReportName,
                    SearchCriteria = oldEventArgs.SearchCriteria
                };
            ReportBuilder.ReCreateReport(re);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
            }

            _reportTemplates = null;

            base.Dispose(disposing);
        }
    }
}
