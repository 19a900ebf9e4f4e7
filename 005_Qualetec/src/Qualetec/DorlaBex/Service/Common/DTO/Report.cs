/*
 * Names a report and its integer report type for transfer over WCF.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Report : DataTransferObject, IReport
    {
        [DataMember]
        public int ReportTypeId { get; set; }
        [DataMember]
        public string ReportName { get; set; }
    }
}
