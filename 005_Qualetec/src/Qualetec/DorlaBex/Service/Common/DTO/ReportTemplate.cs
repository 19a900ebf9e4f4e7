/*
 * Holds a stored report layout as bytes, with flags for the default report and for system
 * templates. The factory gives new templates their Id.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class ReportTemplate : DataTransferObject, IReportTemplate
    {
        [DataMember]
        public int ReportId { get; set; }
        [DataMember]
        public string ReportName { get; set; }
        [DataMember]
        public string ReportDescription { get; set; }
        [DataMember]
        public byte[] ReportContent { get; set; }
        [DataMember]
        public bool IsDefaultReport { get; set; }
        [DataMember]
        public bool IsSystem { get; set; }

        /// <summary>
        /// Sets only a new Guid Id. ReportContent stays null, and both flags stay false until set.
        /// </summary>
        public static ReportTemplate CreateNew()
        {
            return new ReportTemplate()
            {
                Id = Guid.NewGuid()
            };
        }
    }
}
