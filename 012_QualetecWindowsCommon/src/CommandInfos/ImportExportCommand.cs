/*
 * Chooses the direction of a data transfer: import or export.
 */
namespace Qualetec.Windows.Common.CommandInfos
{
    public enum ImportExportCommand
    {
        Import,
        Export,
    }
}
