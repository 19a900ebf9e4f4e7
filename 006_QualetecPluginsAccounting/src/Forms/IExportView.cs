/*
 * View contract for the export form: events for a changed export option or a needed refresh, the
 * selected option as an int, and a Panel container.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using System;
using System.Windows.Forms;

namespace Qualetec.Plugins.Accounting.Forms
{
    public interface IExportView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        event EventHandler ExportOptionChanged;

        event EventHandler RefreshRequired;

        int SelectedExportOption { get; set; }
        
        Panel Container { get; }
    }
}
