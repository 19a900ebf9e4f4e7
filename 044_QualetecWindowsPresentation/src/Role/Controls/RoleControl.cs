/*
 * The "Security" tab of the user screen: every role, ticked where the user holds it. The user is
 * the one the screen edits; when the screen saves, the ticked roles are stored as the user's roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Presentation.Role.Controls
{
    /// <summary>
    /// Plugin tab that lists every role and ticks those the user holds, both fetched from the
    /// security service once it is given a form handler that is a mode view. The edited user is the
    /// view's UniqueId. On the view's save event, the ticked roles' ids are sent as the user's new
    /// role set, and any tick change marks the view as committable.
    /// </summary>
    public class RoleControl : System.Windows.Forms.UserControl, IPluginControl
    {
        private readonly CheckedListBox _roles = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "Name" };
        private IModeView _view;

        public RoleControl()
        {
            Controls.Add(_roles);
        }

        public IFormHandler FormHandler
        {
            set
            {
                _view = value as IModeView;
                // Without a mode view there is no user id or save event, so the tab stays empty.
                if (_view == null) return;
                _view.OnSave += (s, e) => SaveRoles();
                LoadRoles();
                // Hooked after LoadRoles, so the initial ticks added with the items do not mark
                // the view as changed.
                _roles.ItemCheck += (s, e) => _view.AllowCommit = true;
            }
        }

        private void LoadRoles()
        {
            var roles = Agent.SecurityService.FindRole(new FindSecurityGroupRequest());
            var userRoles = Agent.SecurityService.FindUserRole(new FindUserRoleRequest { UserId = _view.UniqueId });
            // If either lookup fails, no roles are listed.
            if (!roles.Success || !userRoles.Success) return;
            // Set of held group ids, so each role's tick is a constant-time lookup.
            var held = new HashSet<Guid>(userRoles.UserRoles.Select(r => r.SecurityGroupId));
            foreach (var role in roles.Roles)
                _roles.Items.Add(role, held.Contains(role.Id));
        }

        private void SaveRoles()
        {
            // Sends the full ticked set; unticked roles are simply not in it.
            var response = Agent.SecurityService.UpdateUserRole(new UpdateUserRoleRequest
            {
                UserId = _view.UniqueId,
                GroupIds = _roles.CheckedItems.Cast<SecurityGroup>().Select(r => r.Id).ToArray()
            });
            // A failure only shows a warning; nothing is thrown back to the save.
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update the user's roles");
        }
    }
}
