/*
 * Lists the record kinds for export: customer, invoice and vehicle.
 */
namespace Qualetec.Windows.Common.CommandInfos
{
    public enum ExportType
    {
        Customer,
        Invoice,
        Vehicle
    }
}
