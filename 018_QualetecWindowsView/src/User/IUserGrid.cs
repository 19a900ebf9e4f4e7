/*
 * Defines a bindable grid of user credentials that exposes the selected user.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.User
{
    public interface IUserGrid : IGridControl<UserCredential>,IControlDataBinding
    {
        UserCredential SelectedUser { get;}
    }
}
