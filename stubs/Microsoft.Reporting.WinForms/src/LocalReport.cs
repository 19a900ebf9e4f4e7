/*
 * Stands in for Microsoft.Reporting.WinForms' LocalReport (the ReportViewer library, which no
 * registry serves and Mono lacks), written for this project with only the members callers use.
 */
using System;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
