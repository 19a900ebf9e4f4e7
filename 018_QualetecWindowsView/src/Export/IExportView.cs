/*
 * A search-style export form that exposes its export data control and raises Cancel and Export
 * events for a listener to handle.
 */
using System;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Export
{
    public interface IExportView : ISearchView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        event EventHandler Cancel;
        event EventHandler Export;
        IExportDataControl Control { get; }
    }
}
