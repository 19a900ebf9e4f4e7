/*
 * The login list.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.User;

namespace Qualetec.Windows.Presentation.User.Controls
{
    public class UserGrid : GridControl<UserCredential>, IUserGrid
    {
        public UserCredential SelectedUser { get { return Selected; } }
    }
}
