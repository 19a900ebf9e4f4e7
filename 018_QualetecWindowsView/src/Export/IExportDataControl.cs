/*
 * Declares an interface with no members, so implementing it requires nothing.
 */
namespace Qualetec.Windows.View.Export
{
    public interface IExportDataControl
    {
    }
}
