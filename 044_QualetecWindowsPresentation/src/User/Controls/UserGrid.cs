/*
 * The login list, without the passwords.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.User;

namespace Qualetec.Windows.Presentation.User.Controls
{
    /// <summary>
    /// Login list that hides the Password column, when the bound data has one, after every data
    /// binding so that it stays hidden after a rebind. SelectedUser returns the grid's selected
    /// credential.
    /// </summary>
    public class UserGrid : GridControl<UserCredential>, IUserGrid
    {
        public UserGrid()
        {
            GridResult.DataBindingComplete += (s, e) =>
            {
                if (GridResult.Columns.Contains("Password")) GridResult.Columns["Password"].Visible = false;
            };
        }

        public UserCredential SelectedUser { get { return Selected; } }
    }
}
