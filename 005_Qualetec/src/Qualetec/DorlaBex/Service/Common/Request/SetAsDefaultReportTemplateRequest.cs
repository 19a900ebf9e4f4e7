/*
 * Carries the id of one report template.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract] 
    public class SetAsDefaultReportTemplateRequest : RequestBase
    {
        [DataMember] 
        public Guid ReportTemplateId { get; set; }
    }
}
