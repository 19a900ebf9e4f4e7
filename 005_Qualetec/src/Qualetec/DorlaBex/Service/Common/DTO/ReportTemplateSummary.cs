/*
 * Report template row for lists, without the content bytes. The type number is named ReportTypeId
 * here but ReportId in ReportTemplate.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class ReportTemplateSummary : DataTransferObject
    {
        [DataMember]
        public int ReportTypeId { get; set; }
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public string ReportDescription { get; set; }
        [DataMember]
        public bool IsDefaultReport { get; set; }
        [DataMember]
        public bool IsSystem { get; set; }
    }
}
