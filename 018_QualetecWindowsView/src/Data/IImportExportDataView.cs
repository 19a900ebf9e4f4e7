/*
 * Describes a search-style view that hosts the import and export panel as a get-only property.
 */
namespace Qualetec.Windows.View.Data
{
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IImportExportDataView : ISearchView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        IImportExportDataControl DataControl { get; }

    }
}
