/*
 * Extends the export data control contract with a readable, writable All flag.
 */
namespace Qualetec.Windows.View.Export
{
    public interface IExportVehicleControl : IExportDataControl
    {
        bool All { get; set; }
    }
}
