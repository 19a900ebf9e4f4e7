/*
 * Base of the report builders registered in ApplicationManager.Reports. A presenter creates the
 * builder for a report id, gives it the form that asked for the report, and has it fill the
 * LocalReport carried by the ReportEventArgs. ReCreateReport rebuilds it for another template.
 */
using System;
using System.IO;
using System.Linq;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.Reporting
{
    public abstract class ReportBuilder : IDisposable
    {
        public IFormHandler FormHandler { get; set; }

        protected ReportEventArgs ReportEventArgs { get; private set; }

        public void CreateReport(ReportEventArgs reportEventArgs)
        {
            ReportEventArgs = reportEventArgs;
            reportEventArgs.Report.DisplayName = reportEventArgs.ReportName;
            reportEventArgs.Report.DataSources.Clear();
            BuildReport(reportEventArgs);
        }

        public virtual void ReCreateReport(ReportEventArgs reportEventArgs)
        {
            CreateReport(reportEventArgs);
        }

        /// <summary>
        /// Adds the report's data sources to reportEventArgs.Report.
        /// </summary>
        protected abstract void BuildReport(ReportEventArgs reportEventArgs);

        /// <summary>
        /// The report definition embedded under the given file name in a loaded assembly; null
        /// when none holds it.
        /// </summary>
        public static Stream GetReportStream(string reportFileName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(reportFileName, StringComparison.OrdinalIgnoreCase));
                if (name != null)
                    return assembly.GetManifestResourceStream(name);
            }
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                FormHandler = null;
                ReportEventArgs = null;
            }
        }
    }
}
