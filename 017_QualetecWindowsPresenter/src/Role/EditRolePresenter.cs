/*
 * Drives the edit-role screen: the role is loaded by the view's id, the user's changes are sent to
 * the security service, and once saved Executed is raised with its id and an update is announced.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.View.Role;

namespace Qualetec.Windows.Presenter.Role
{
	public class EditRolePresenter : RolePresenter
	{
		public EditRolePresenter(IRoleView view)
			: base(view)
		{
		}

		public override event ExecuteItemHandler Executed;

		protected override void InitializeData()
		{
			Role = GetRole();
			View.BeginDataBinding();
			base.InitializeData();
			InitializeRoleData();
			View.EndDataBinding();
			View.Role.InitialFocus();
		}

		protected override bool Execute()
		{
			var response = Agent.SecurityService.UpdateRole(new UpdateRoleRequest { Role = Role });
			if (!response.Success)
			{
				ApplicationManager.MessageShowWarning(response.Message, "Unable to update role");
			}
			return response.Success;
		}

		protected override void OnSaved()
		{
			SetTitle();
			if (Executed != null)
			{
				Executed(Role.Id);
			}
			ObserverHelper.GetEvent<RecordChangedEvent<SecurityGroup>>().Publish(new RecordChangedEventArgs<SecurityGroup>(new[] { Role }, RecordState.Update));
		}

		protected override void SetTitle()
		{
			View.Title = string.Format("Edit Role -- {0}", Role.Name);
		}
	}
}
