/*
 * Lists the logins.
 */
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.User.Controls;
using Qualetec.Windows.View.User;

namespace Qualetec.Windows.Presentation.User.Forms
{
    /// <summary>
    /// Find screen for logins: the base's Arrange lays out the refresh control and the login grid,
    /// and SearchUser and UserGrid expose them to whatever drives the view.
    /// </summary>
    public class FindUserForm : SearchForm, IFindUserView
    {
        private readonly SearchUserControl _search = new SearchUserControl();
        private readonly UserGrid _grid = new UserGrid();

        public FindUserForm()
        {
            Arrange(_search, _grid);
        }

        public ISearchUserControl SearchUser { get { return _search; } }
        public IUserGrid UserGrid { get { return _grid; } }
    }
}
