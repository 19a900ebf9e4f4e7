/*
 * Combines the export data control with the invoice search filters and events, and adds an All
 * flag.
 */
using Qualetec.Windows.View.Invoice;


namespace Qualetec.Windows.View.Export
{
    public interface IExportInvoiceControl : IExportDataControl, IFindInvoiceControl
    {
        bool All { get; set; }
    }
}
