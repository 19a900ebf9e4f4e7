/*
 * A search form for GST returns that exposes its query control alongside the shared form
 * contracts.
 */
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.GST
{
    public interface IManageGSTReturnView : ISearchView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        IGstReturnQueryControl GstReturnQueryControl { get; }
    }
}
