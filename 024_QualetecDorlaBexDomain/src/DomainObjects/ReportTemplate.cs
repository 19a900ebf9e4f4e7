/*
 * Stores a report template's parent report id, name, description, raw content bytes, and default
 * and system flags. Each one is a directly assigned field with no validation.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class ReportTemplate : DomainObject, IReportTemplate
    {
        private int _reportId;
        private string _reportName;
        private string _reportDescription;
        private byte[] _reportContent;
        private bool _isDefaultReport;
        private bool _isSystem;

        public int ReportId
        {
            get { return _reportId; }
            set { _reportId = value; }
        }

        public string ReportName
        {
          get { return _reportName; }
          set { _reportName = value; }
        }

        public string ReportDescription
        {
          get { return _reportDescription; }
          set { _reportDescription = value; }
        }

        /// <summary>
        /// The array reference is stored and returned as is, so a caller that changes the array's
        /// elements also changes what this object holds.
        /// </summary>
        public byte[] ReportContent
        {
            get { return _reportContent; }
            set { _reportContent = value; }
        }

        /// <summary>
        /// A plain flag; setting it here does not clear it on any other template.
        /// </summary>
        public bool IsDefaultReport
        {
            get { return _isDefaultReport; }
            set { _isDefaultReport = value; }
        }


        public bool IsSystem
        {
            get { return _isSystem; }
            set { _isSystem= value; }
        }
    }
}
