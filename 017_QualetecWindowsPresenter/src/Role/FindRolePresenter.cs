/*
 * Shows all security roles in a grid and keeps the list current. The list loads on a background
 * task that PreparePresenter creates before hooking handlers, and each load opens data binding
 * that the task's completion handler closes. Add, Edit and Delete buttons run role manager
 * commands. Record-changed notifications for roles are merged into the bound list, and the
 * selection returns to the changed row.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View;
using Qualetec.Windows.View.Role;

namespace Qualetec.Windows.Presenter.Role
{
	public class FindRolePresenter : SearchPresenter<IFindRoleView>
	{
		/// <summary>
		/// Grid-bound list; PopulateRoles refills it and SyncrhonizeList patches it in place.
		/// </summary>
		private AsyncBindingList<SecurityGroup> _roles;
		private AsynchronousTask _task;

		/// <summary>
		/// Id of the first changed record, used to reselect its row after a sync.
		/// </summary>
		private Guid? _currentSelectedId;

		/// <summary>
		/// Token kept so the same subscription can be removed in RemoveEventHandlers.
		/// </summary>
		private SubscriptionToken _roleToken;

		public FindRolePresenter(IFindRoleView view)
			: base(view)
		{
		}

		#region Overrides of BasePresenter

		public override void PreparePresenter()
		{
			_task = new AsynchronousTask();
			_roles = View.RoleGrid.CreateSource();
			ViewTextHeaderName = "Manage Role";

			AddEventHandlers();
			base.PreparePresenter();
		}

		/// <summary>
		/// This BeginDataBinding is matched by the EndDataBinding in _task_TaskCompleted.
		/// </summary>
		protected override void InitializeData()
		{
			base.InitializeData();
			View.RoleGrid.BeginDataBinding();
			_task.TaskAsyncGet(PopulateRoles);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				RemoveEventHandlers();
				_roles = null;
				_task = null;
				_roleToken = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Buttons other than Add, Edit and Delete fall through to the base handling.
		/// </summary>
		protected override void OnButtonClick(object sender, ButtonType buttonType)
		{
			switch (buttonType)
			{
				case ButtonType.Add:
					OnAddRole();
					break;
				case ButtonType.Edit:
					OnEditRole();
					break;
				case ButtonType.Delete:
					OnDeleteRole();
					break;
				default:
					base.OnButtonClick(sender, buttonType);
					break;
			}
		}

		#endregion

		#region Add removed event handlers

		private void AddEventHandlers()
		{
			_task.TaskCompleted += _task_TaskCompleted;
			View.SearchRole.Search += OnSearch;
			_roleToken = ObserverHelper.GetEvent<RecordChangedEvent<SecurityGroup>>().Subscribe(OnRoleChanged);
		}

		private void RemoveEventHandlers()
		{
			_task.TaskCompleted -= _task_TaskCompleted;
			View.SearchRole.Search -= OnSearch;
			ObserverHelper.GetEvent<RecordChangedEvent<SecurityGroup>>().Unsubscribe(_roleToken);
		}

		#endregion

		/// <summary>
		/// Runs on the task; an empty request fetches roles without a filter. On failure the list
		/// stays empty and 0 is returned, and that count becomes the header number.
		/// </summary>
		private int PopulateRoles()
		{
			_roles.Clear();
			int count = 0;
			var request = new FindSecurityGroupRequest();

			var roles = Agent.SecurityService.FindRole(request);

			if (roles.Success)
			{
				count = roles.Roles.Count();
				_roles.AddRange(roles.Roles);
			}

			return count;
		}

		private void OnAddRole()
		{
			try
			{
				ApplicationManager.ApplicationBusy(true);
				ApplicationManager.Manager<IRoleManager>().Execute(new AddCommand());
			}
			finally
			{
				ApplicationManager.ApplicationBusy(false);
			}
		}


		private void OnEditRole()
		{
			if (View.RoleGrid.SelectedRole == null)
				return;

			try
			{
				ApplicationManager.ApplicationBusy(true);
				ApplicationManager.Manager<IRoleManager>().Execute(new EditCommand(new RoleCommandInfo { UniqueId = View.RoleGrid.SelectedRole.Id }));
			}
			finally
			{
				ApplicationManager.ApplicationBusy(false);
			}
		}

		/// <summary>
		/// Deletion needs a selected role and a Yes answer. The delegate calls DeleteRole; on
		/// success it removes just that role from the list, and on failure it shows the service
		/// message.
		/// </summary>
		private void OnDeleteRole()
		{
			SecurityGroup role = View.RoleGrid.SelectedRole;

			if (role != null && ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete Role") == DialogResult.Yes)
			{

				try
				{
					ApplicationManager.ApplicationBusy(true);
					ApplicationManager.Manager<IRoleManager>().Execute(new DeleteCommand(role.Id), (Agent svc) =>
					{
						var response = Agent.SecurityService.DeleteRole(new DeleteRoleRequest { RoleId = role.Id });

						if (response.Success)
						{
							try
							{
								View.RoleGrid.BeginDataBinding();
								SyncrhonizeList(_roles, new[] { role }, RecordState.Remove);
							}
							finally
							{
								View.RoleGrid.EndDataBinding();
							}
						}
						else
						{
							ApplicationManager.MessageShowWarning(response.Message, "Unable to delete role");
						}
					});
				}
				finally
				{
					ApplicationManager.ApplicationBusy(false);
				}
			}
		}

		/// <summary>
		/// Skipped while a load is running, so only one load and its BeginDataBinding are pending
		/// at a time.
		/// </summary>
		private void OnSearch(object sender, EventArgs e)
		{
			if (!_task.IsBusy)
			{
				View.RoleGrid.BeginDataBinding();
				_task.TaskAsyncGet(PopulateRoles);

			}
		}

		/// <summary>
		/// The count returned by PopulateRoles arrives as UserState; with 3 roles the header reads
		/// "Manage Role (3)", and 0 disables Edit and Delete.
		/// </summary>
		private void _task_TaskCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			if (!e.Cancelled)
			{
				var count = (int)e.UserState;

				View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, count));
				View.AllowEdit = count > 0;
				View.AllowDelete = count > 0;
				View.RoleGrid.EndDataBinding();
			}
		}

		/// <summary>
		/// Only records within the search criteria are merged; Edit and Delete stay enabled while
		/// any role remains.
		/// </summary>
		private void OnRoleChanged(RecordChangedEventArgs<SecurityGroup> args)
		{
			if (WithinTheCriteria(args.Records.AsQueryable()))
			{
				_currentSelectedId = args.Records.FirstOrDefault().Id;
				View.RoleGrid.BeginDataBinding();
				SyncrhonizeList(_roles, args.Records, args.RecordState);
				View.RoleGrid.EndDataBinding();
				View.RoleGrid.CurrentRow = _currentSelectedId.Value;
				View.AllowEdit = _roles.Any();
				View.AllowDelete = _roles.Any();
			}
		}
	}
}
