/*
 * A search-style import form whose only extra member is its import control; the form handler,
 * event suspension and custom property and action contracts come from the base interfaces.
 */
using System.Windows.Forms;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Interfaces;
using Qualetec.ComplextType;
using Qualetec.Windows.Controls;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.Plugins;


namespace Qualetec.Windows.View.Import
{
    public interface IImportView : ISearchView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        IImportControl ImportControl { get; }
    }
}
