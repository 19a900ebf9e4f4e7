namespace Qualetec.Windows.Reporting
{
    /// <summary>
    /// Output formats a report is rendered to: EMF pages for printing, PDF for e-mail.
    /// </summary>
    public enum ReportFormat
    {
        EMF,
        PDF
    }
}
