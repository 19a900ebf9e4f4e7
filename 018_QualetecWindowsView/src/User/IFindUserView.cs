/*
 * Defines a user search screen made of a criteria control and a grid of user credentials.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.User
{
    public interface IFindUserView : ISearchView
    {
        ISearchUserControl SearchUser { get;}
        IUserGrid UserGrid { get;}
    }
}
