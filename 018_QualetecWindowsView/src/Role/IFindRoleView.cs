/*
 * Declares the role search form, pairing the search control with a grid of SecurityGroup rows,
 * which stand for roles here, and setter-only edit and delete switches.
 */
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Role
{
    public interface IFindRoleView : ISearchView, 
                                     IView,
                                     IFormHandler,
                                     ISuspendEvents, 
                                     ICustomPropertyHandler, 
                                     ICustomActionHandler
    {
        ISearchRoleControl SearchRole { get; }

        IRoleGrid RoleGrid { get; }

        bool AllowEdit { set; }

        bool AllowDelete { set; }
    }
}
