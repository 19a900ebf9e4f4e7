/*
 * The role list.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Role;

namespace Qualetec.Windows.Presentation.Role.Controls
{
    /// <summary>
    /// Role list grid; the presenter reads the selected SecurityGroup as SelectedRole.
    /// </summary>
    public class RoleGrid : GridControl<SecurityGroup>, IRoleGrid
    {
        public SecurityGroup SelectedRole { get { return Selected; } }
    }
}
