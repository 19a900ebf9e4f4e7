/*
 * Declares seven request-reply WCF operations: FindReport, plus six report-template operations for
 * find, summary find, add, update, delete and setting a default.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IReportService
    {
        /// <summary>
        /// Each method name also serves as the WCF operation name.
        /// </summary>
        [OperationContract]
        FindReportResponse FindReport(FindReportRequest request);

        [OperationContract]
        FindReportTemplateResponse FindReportTemplate(FindReportTemplateRequest request);

        [OperationContract]
        FindReportTemplateSummaryResponse FindReportTemplateSummary(FindReportTemplateSummaryRequest request);

        [OperationContract]
        AddReportTemplateResponse AddReportTemplate(AddReportTemplateRequest request);

        [OperationContract]
        UpdateReportTemplateResponse UpdateReportTemplate(UpdateReportTemplateRequest request);

        [OperationContract]
        DeleteReportTemplateResponse DeleteReportTemplate(DeleteReportTemplateRequest request);

        /// <summary>
        /// Setting the default template is its own operation with its own request and response,
        /// apart from UpdateReportTemplate.
        /// </summary>
        [OperationContract]
        SetAsDefaultReportTemplateResponse SetAsDefaultReportTemplate(SetAsDefaultReportTemplateRequest request);
    }
}
