/*
 * Pairs an integer report type id with a report name as two plain settable properties, with no
 * validation attributes on either.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Report : DomainObject, IReport
    {
        private int _reportTypeId;
        private string _reportName;

        public int ReportTypeId
        {
          get { return _reportTypeId; }
          set { _reportTypeId = value; }
        }
        

        public string ReportName
        {
          get { return _reportName; }
          set { _reportName = value; }
        }
    }
}
