/*
 * Exposes report lookup and report-template maintenance as a per-call WCF service. Every operation
 * is session-checked by BaseService.Execute and then forwarded unchanged to
 * BusinessServices.Report, with errors returned as Success = false.
 */
using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class ReportService : BaseService,
             IReportService
    {
        public ReportService()
        {

        }

        #region IReportService

        /// <summary>
        /// FindReport and the two template lookups are separate business calls on
        /// BusinessServices.Report.
        /// </summary>
        public FindReportResponse FindReport(FindReportRequest request)
        {
            return Execute(r => BusinessServices.Report.FindReport(r), request);
        }

        public FindReportTemplateResponse FindReportTemplate(FindReportTemplateRequest request)
        {
            return Execute(r => BusinessServices.Report.FindReportTemplate(r), request);
        }

        public FindReportTemplateSummaryResponse FindReportTemplateSummary(FindReportTemplateSummaryRequest request)
        {
            return Execute(r => BusinessServices.Report.FindReportTemplateSummary(r), request);
        }

        public AddReportTemplateResponse AddReportTemplate(AddReportTemplateRequest request)
        {
            return Execute(r => BusinessServices.Report.AddReportTemplate(r), request);
        }

        public UpdateReportTemplateResponse UpdateReportTemplate(UpdateReportTemplateRequest request)
        {
            return Execute(r => BusinessServices.Report.UpdateReportTemplate(r), request);
        }

        public DeleteReportTemplateResponse DeleteReportTemplate(DeleteReportTemplateRequest request)
        {
            return Execute(r => BusinessServices.Report.DeleteReportTemplate(r), request);
        }

        /// <summary>
        /// Choosing the default template is its own operation, and this class does not clear a
        /// previous default itself, so any single-default rule lives in BusinessServices.Report.
        /// </summary>
        public SetAsDefaultReportTemplateResponse SetAsDefaultReportTemplate(SetAsDefaultReportTemplateRequest request)
        {
            return Execute(r => BusinessServices.Report.SetAsDefaultReportTemplate(r), request);
        }

        #endregion
    }
}
