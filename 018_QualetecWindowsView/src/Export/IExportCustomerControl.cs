/*
 * Extends the export data control contract with a readable, writable All flag.
 */
namespace Qualetec.Windows.View.Export
{
    public interface IExportCustomerControl : IExportDataControl
    {
        bool All { get; set; }
    }
}
