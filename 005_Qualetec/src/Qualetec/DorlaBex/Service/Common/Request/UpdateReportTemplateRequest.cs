/*
 * Request that carries one ReportTemplate to update, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateReportTemplateRequest : RequestBase
    {
        [DataMember]
        public ReportTemplate ReportTemplate { get; set; }
    }
}
