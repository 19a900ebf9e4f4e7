/*
 * Drives the add-role screen: a fresh security group is filled from the view and sent to the
 * security service; once saved Executed is raised with its id and a new record is announced.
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
	public class AddRolePresenter : RolePresenter
	{
		public AddRolePresenter(IRoleView view)
			: base(view)
		{
		}

		public override event ExecuteItemHandler Executed;

		protected override void InitializeData()
		{
			View.BeginDataBinding();
			base.InitializeData();
			View.Role.IsActive = true;
			View.EndDataBinding();
			View.Role.InitialFocus();
		}

		protected override void ProcessDataTobeSaved()
		{
			Role = SecurityGroup.CreateNew();
			base.ProcessDataTobeSaved();
		}

		protected override bool Execute()
		{
			var response = Agent.SecurityService.AddRole(new AddRoleRequest { Role = Role });
			if (!response.Success)
			{
				ApplicationManager.MessageShowWarning(response.Message, "Unable to add role");
			}
			return response.Success;
		}

		protected override void OnSaved()
		{
			if (Executed != null)
			{
				Executed(Role.Id);
			}
			ObserverHelper.GetEvent<RecordChangedEvent<SecurityGroup>>().Publish(new RecordChangedEventArgs<SecurityGroup>(new[] { Role }, RecordState.New));
		}

		protected override void SetTitle()
		{
			View.Title = "Add Role";
		}
	}
}
