/*
 * Contract for an import window that, on top of its mixed-in view interfaces, exposes the import
 * panel and takes start, per-step progress and completion calls, the first two carrying
 * ImportProgressEventArgs.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Plugins.Supplier.Events;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IImportView : IModeView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        IImportProductControl ImportControl { get; }

        void ImportStart(ImportProgressEventArgs e);
        void Importing(ImportProgressEventArgs e);
        void ImportComplete();
    }
}
