/*
 * Passes a fixed GUID to the base form holder and sets the form name "Report Template"; no checks
 * are overridden.
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Report
{
    public class ReportTemplateFormHolder : FormHolder
    {
        public ReportTemplateFormHolder() : base(Guid.Parse("0870AB0A-07DF-49F3-8D7B-11FEFEBB4076"))
        {
            this.FormName = "Report Template";
        }
    }
}
