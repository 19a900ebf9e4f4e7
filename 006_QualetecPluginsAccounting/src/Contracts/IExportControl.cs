namespace Qualetec.Plugins.Accounting.Contracts
{
    /// <summary>
    /// Marks a control that lists records for export.
    /// </summary>
    public interface IExportControl
    {
    }
}
