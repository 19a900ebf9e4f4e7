/*
 * Base for role form presenters. It holds the SecurityGroup being edited, copies its name,
 * description and active flag into the view and back before saving, and loads it by the view's
 * UniqueId.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Role;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presenter.Role
{
	public abstract class RolePresenter : ModePresenter<IRoleView>
	{
		public RolePresenter(IRoleView view)
			: base(view)
		{
		}

		#region Protected Properties

		/// <summary>
		/// Must be set before InitializeRoleData or ProcessDataTobeSaved, because both read it.
		/// </summary>
		protected SecurityGroup Role { get; set; }

		#endregion

		#region Overrides of FormPresenter

		protected override void InitializeData()
		{
			base.InitializeData();
			SetTitle();
		}

		#endregion

		#region Protected Methods

		protected void InitializeRoleData()
		{
			View.Role.RoleName = Role.Name;
			View.Role.Description = Role.Description;
			View.Role.IsActive = Role.IsActive;
		}

		protected override void ProcessDataTobeSaved()
		{
			Role.Name = View.Role.RoleName;
			Role.Description = View.Role.Description;
			Role.IsActive = View.Role.IsActive;
		}

		/// <summary>
		/// On failure a warning is shown, but the method still returns the first of response.Roles,
		/// which is null when none came back.
		/// </summary>
		protected SecurityGroup GetRole()
		{
			var response = Agent.SecurityService.FindRole(new FindSecurityGroupRequest { SecurityGroupId = View.UniqueId });

			if (!response.Success)
			{
				ApplicationManager.MessageShowWarning(response.Message, "Unable to get role");
			}

			return response.Roles.FirstOrDefault();
		}

		#endregion
	}
}
