/*
 * Add/edit user.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.User.Controls;
using Qualetec.Windows.View.User;

namespace Qualetec.Windows.Presentation.User.Forms
{
    /// <summary>
    /// Add/edit screen for one login, built through UserFormBuilder as the attribute names, with a
    /// single General part holding the login control, which is exposed as User.
    /// </summary>
    [AutoFormSettings(Title = "User", FormBuilder = typeof(UserFormBuilder))]
    public class UserForm : ModeForm, IUserView
    {
        private readonly Controls.UserControl _user;

        public UserForm()
        {
            _user = Part("General", new Controls.UserControl());
        }

        public IUserControl User { get { return _user; } }
    }
}
