/*
 * Forwards report and report template operations to a remote report service. Each public method
 * passes its request, and a lambda naming the matching channel operation, to the inherited
 * Execute, then returns whatever response Execute yields. The constructor hands the connection
 * settings to ServiceProxyBase and turns on ReuseChannel. GetWebServiceConfig names the report web
 * service URI setting, and UserSessionId lets callers replace the inherited SessionId after
 * construction.
 */
using System;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    public class ReportServiceProxy : ServiceProxyBase<IReportChannel>, IReportService, ISession
    {
        public ReportServiceProxy(Guid sessionId, string machineName, int port, int protocolType)
            : base(sessionId, machineName, port, protocolType)
        {
            // This runs after the base constructor has finished, so the base constructor sees the
            // default value. This class offers no way to turn it back off.
            ReuseChannel = true;
        }

        protected override string GetWebServiceConfig()
        {
            // WebServiceConfiguration.Report_WebService_Uri is read each time this override runs;
            // nothing is cached in this class.
            return WebServiceConfiguration.Report_WebService_Uri;
        }

        public FindReportResponse FindReport(FindReportRequest request)
        {
            // The explicit type arguments pair each request type with its response type. The
            // lambda runs only when Execute invokes it, with whatever channel Execute passes as c.
            return Execute<FindReportRequest, FindReportResponse>(c => c.FindReport(request), request);
        }

        public FindReportTemplateResponse FindReportTemplate(FindReportTemplateRequest request)
        {
            return Execute<FindReportTemplateRequest, FindReportTemplateResponse>(c => c.FindReportTemplate(request), request);
        }

        public FindReportTemplateSummaryResponse FindReportTemplateSummary(FindReportTemplateSummaryRequest request)
        {
            return Execute<FindReportTemplateSummaryRequest, FindReportTemplateSummaryResponse>(c => c.FindReportTemplateSummary(request), request);
        }

        public AddReportTemplateResponse AddReportTemplate(AddReportTemplateRequest request)
        {
            return Execute<AddReportTemplateRequest, AddReportTemplateResponse>(c => c.AddReportTemplate(request), request);
        }

        public UpdateReportTemplateResponse UpdateReportTemplate(UpdateReportTemplateRequest request)
        {
            return Execute<UpdateReportTemplateRequest, UpdateReportTemplateResponse>(c => c.UpdateReportTemplate(request), request);
        }

        public DeleteReportTemplateResponse DeleteReportTemplate(DeleteReportTemplateRequest request)
        {
            return Execute<DeleteReportTemplateRequest, DeleteReportTemplateResponse>(c => c.DeleteReportTemplate(request), request);
        }

        public SetAsDefaultReportTemplateResponse SetAsDefaultReportTemplate(SetAsDefaultReportTemplateRequest request)
        {
            return Execute<SetAsDefaultReportTemplateRequest, SetAsDefaultReportTemplateResponse>(c => c.SetAsDefaultReportTemplate(request), request);
        }

        /// <summary>
        /// There is no getter, so the session cannot be read back through this property. Setting it
        /// overwrites the inherited SessionId.
        /// </summary>
        public Guid UserSessionId
        {
            set { SessionId = value; }
        }
    }
}
