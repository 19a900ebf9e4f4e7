/*
 * Only passes a fixed GUID to the base form holder; it sets no form name and overrides no
 * privilege checks.
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Report
{
    public class ReportFormHolder : FormHolder
    {
        /// <summary>
        /// Construct the form holder
        /// </summary>
        public ReportFormHolder() : base(Guid.Parse("9c4d68a8-30c4-43e0-90fb-57fee05aabac"))
        {
        }
    }
}
