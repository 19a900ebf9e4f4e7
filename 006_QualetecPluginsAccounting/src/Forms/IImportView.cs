/*
 * View contract for the import form: the selected import option as an int, and an event raised
 * when it changes.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using System;

namespace Qualetec.Plugins.Accounting.Forms
{
    public interface IImportView : IModeView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        event EventHandler ImportOptionChanged;

        int SelectedImportOption { get; set; }
    }
}
