/*
 * Lists the roles.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Role.Controls;
using Qualetec.Windows.View.Role;

namespace Qualetec.Windows.Presentation.Role.Forms
{
    /// <summary>
    /// Role list screen: the refresh control above the role grid, laid out by Arrange. The edit and
    /// delete permissions pass straight through to the grid's AllowEdit and AllowDelete.
    /// </summary>
    public class FindRoleForm : SearchForm, IFindRoleView
    {
        private readonly SearchRoleControl _search = new SearchRoleControl();
        private readonly RoleGrid _grid = new RoleGrid();

        public FindRoleForm()
        {
            Arrange(_search, _grid);
        }

        public ISearchRoleControl SearchRole { get { return _search; } }
        public IRoleGrid RoleGrid { get { return _grid; } }
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
    }
}
