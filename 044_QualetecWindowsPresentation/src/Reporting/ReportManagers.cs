/*
 * Registers the report builders in ApplicationManager.Reports, by report id, for the report
 * presenters. A builder is the concrete ReportBuilder named after its TordeMex.ReportType
 * (InvoiceReportBuilder for ReportType.Invoice).
 */
using System;
using System.Linq;
using TordeMex;

namespace Qualetec.Windows.Reporting
{
    public class ReportManagers
    {
        private const string BuilderSuffix = "ReportBuilder";

        public void SetupReports()
        {
            var builders = typeof(ReportBuilder).Assembly.GetTypes()
                .Where(t => typeof(ReportBuilder).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith(BuilderSuffix));

            foreach (Type builder in builders)
            {
                ReportType reportType;
                if (Enum.TryParse(builder.Name.Substring(0, builder.Name.Length - BuilderSuffix.Length), out reportType))
                {
                    ApplicationManager.Reports[(int)reportType] = builder;
                }
            }
        }
    }
}
