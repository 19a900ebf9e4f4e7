/*
 * Names, by id alone, the report template to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteReportTemplateRequest : RequestBase
    {
        [DataMember]
        public Guid ReportTemplateId { get; set; }
    }
}
