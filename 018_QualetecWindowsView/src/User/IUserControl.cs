/*
 * Defines a bindable user form with name, password, user name, an active flag and an initial focus
 * call.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.User
{
    public interface IUserControl : IControlDataBinding
    {
        string FirstName { get; set; }
        string LastName { get; set; }
        /// <summary>
        /// The password can be both read and written through this interface.
        /// </summary>
        string Password { get; set; }
        string UserName { get; set; }
        bool IsActive { get; set; }

        void InitialFocus();
    }
}
