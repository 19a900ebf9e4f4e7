/*
 * Add/edit role.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Role.Controls;
using Qualetec.Windows.View.Role;

namespace Qualetec.Windows.Presentation.Role.Forms
{
    /// <summary>
    /// Add/edit screen for a role: a single DetailRoleControl part exposed as IDetailRoleControl.
    /// RoleFormBuilder, named in the attribute, picks this form or the find form.
    /// </summary>
    [AutoFormSettings(Title = "Role", FormBuilder = typeof(RoleFormBuilder))]
    public class RoleForm : ModeForm, IRoleView
    {
        private readonly DetailRoleControl _role;

        public RoleForm()
        {
            _role = Part("Role", new DetailRoleControl());
        }

        public IDetailRoleControl Role { get { return _role; } }
    }
}
