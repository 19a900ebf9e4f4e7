/*
 * Declares report operations: finding reports, finding report templates and their summaries,
 * adding, updating and deleting a template, and marking one as the default, each with paired
 * request and response types.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IReportBusiness
    {
        FindReportResponse FindReport(FindReportRequest request);
        FindReportTemplateResponse FindReportTemplate(FindReportTemplateRequest request);
        FindReportTemplateSummaryResponse FindReportTemplateSummary(FindReportTemplateSummaryRequest request);
        AddReportTemplateResponse AddReportTemplate(AddReportTemplateRequest request);
        UpdateReportTemplateResponse UpdateReportTemplate(UpdateReportTemplateRequest request);
        DeleteReportTemplateResponse DeleteReportTemplate(DeleteReportTemplateRequest request);
        /// <summary>
        /// Marking a template as default is its own operation, apart from updating a template.
        /// </summary>
        SetAsDefaultReportTemplateResponse SetAsDefaultReportTemplate(SetAsDefaultReportTemplateRequest request);
    }
}
