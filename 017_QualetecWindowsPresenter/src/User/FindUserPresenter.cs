/*
 * Drives the user search screen. It loads every admin and regular user from the security service
 * in pages of 1000 on an AsynchronousTask and fills the grid's bound list. The grid is put into
 * binding mode before each load, and the task's completion handler restores the selection and ends
 * binding. Add, Edit and Delete buttons are passed to the user manager as commands, with the
 * application marked busy while they run. The presenter also subscribes to user record-changed
 * events, which UserPresenter.NotifyChanged publishes, and merges the changed records into the
 * list so the grid stays current without a full reload.
 */
namespace Qualetec.Windows.Presenter.User
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Dynamic;
    using System.Windows.Forms;
    using Qualetec.DorlaBex.Proxy;
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Service.Common.Response;
    using Qualetec.Observer;
    using Qualetec.Windows.Common.CommandInfos;
    using Qualetec.Windows.Common.Commands;
    using Qualetec.Windows.Common.Presenter;
    using Qualetec.Windows.Controls;
    using Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Manager.Contracts;
    using Qualetec.Windows.View.User;

    using EventNotification = Observer.EventNotification;
    using EventArgs = Observer.EventArgs;
    
    public class FindUserPresenter : SearchPresenter<IFindUserView>
    {
        /// <summary>
        /// Stored from the constructor and cleared on dispose.
        /// </summary>
        private UserCommandInfo _commandInfo;
        private AsynchronousTask _task;
        private SubscriptionToken _userToken;
        /// <summary>
        /// Id of the last record reported by OnUserChanged; when set, a finished reload reselects
        /// that row instead of the first.
        /// </summary>
        private Guid? _currentSelectedId;
        private AsyncBindingList<UserCredential> _users;

        public FindUserPresenter(IFindUserView view, UserCommandInfo commandInfo) : base(view)
        {
            _commandInfo = commandInfo;
        }

        public override void PreparePresenter()
        {
            // AddEventHandlers subscribes to this task, so it must be created before that call.
            _task = new AsynchronousTask();

            _users = View.UserGrid.CreateSource();
            
            ViewTextHeaderName = "Manage User";
            AddEventHandlers();
            base.PreparePresenter();
        }

       protected override void InitializeData()
        {
            base.InitializeData();
            View.UserGrid.BeginDataBinding();
            // EndDataBinding for this load happens in _task_TaskCompleted.
            _task.TaskAsyncGet(PopulateUsers);
        }

        protected override void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAddUser();
                    break;
                case ButtonType.Edit:
                    OnEditUser();
                    break;
                case ButtonType.Delete:
                    OnDeleteUser();
                    break;
                default:
                    base.OnButtonClick(sender, buttonType);
                    break;
            }
        }

        private void AddEventHandlers()
        {
            _task.TaskCompleted += _task_TaskCompleted;
            View.SearchUser.Search += OnSearch;
            // The token is kept so RemoveEventHandlers can unsubscribe this exact handler on
            // dispose.
            _userToken = ObserverHelper.GetEvent<EventNotification.RecordChangedEvent<UserCredential>>().Subscribe(OnUserChanged, ThreadOption.BackgroundThread);
        }

        private void RemoveEventHandlers()
        {
            _task.TaskCompleted -= _task_TaskCompleted;
            View.SearchUser.Search -= OnSearch;
            ObserverHelper.GetEvent<EventNotification.RecordChangedEvent<UserCredential>>().Unsubscribe(_userToken);
        }

        private void OnAddUser()
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IUserManager>().Execute(new AddCommand());
            }
            finally
            {
                // The finally block clears the busy state even if Execute throws.
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnEditUser()
        {
            var selected = View.UserGrid.SelectedUser;
            // Nothing happens when no row is selected.
            if (selected == null)
            {
                return;
            }

            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IUserManager>().Execute(new EditCommand(new UserCommandInfo { UniqueId = selected.Id}));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void OnDeleteUser()
        {
            var selected =  View.UserGrid.SelectedUser;
            if (selected != null)
            {
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete User") == DialogResult.Yes)
                {
                    try
                    {
                        ApplicationManager.ApplicationBusy(true);
                        // The lambda passed with the command calls the service itself and changes
                        // only the local list, removing the one deleted row instead of reloading.
                        ApplicationManager.Manager<IUserManager>().Execute(new DeleteCommand(selected.Id), agent =>
                        {
                            DeleteUserResponse response = Agent.SecurityService.DeleteUser(new DeleteUserRequest { UserId = selected.Id });
                            if (response.Success)
                            {
                                try
                                {
                                    View.UserGrid.BeginDataBinding();
                                    SyncrhonizeList(_users, new[] { selected }, RecordState.Deleted);
                                }
                                finally
                                {
                                    View.UserGrid.EndDataBinding();
                                }
                            }
                            else
                            {
                                // On failure the list is left as it was and the service's message
                                // is shown.
                                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete user");
                            }
                        });
                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                    }
                }   
            }
        }

        private void OnSearch(object sender, System.EventArgs e)
        {
            // A search while a load is still running is ignored, so two loads never clear and fill
            // _users at the same time.
            if (!_task.IsBusy)
            {
                View.UserGrid.BeginDataBinding();
                _task.TaskAsyncGet(PopulateUsers);
            }
        }

        private int PopulateUsers()
        {
            // The list is rebuilt from scratch each time, so it reflects only what the service
            // returns now.
            _users.Clear();
            var take = 1000;
            var skip = 0;

            var hasCustomer = false;
            // The same Paging object stays on the request, so the loop below changes only Skip.
            // With 2500 users the requests use Skip 0, 1000, 2000 and 3000 and get 1000, 1000, 500
            // and 0 rows; the empty fourth page ends the loop.
            var paging = new Paging { Take = take, Skip = skip };

            var findCustomerRequest = new FindUserCredentialRequest
            {
                IncludeInActiveUser = true,
                UserTypes = new[] { (int)UserCredential.UserType.Admin, (int)UserCredential.UserType.User },
                Paging = paging
            };

            var response = Agent.SecurityService.FindUser(findCustomerRequest);
            if (response.Success)
            {
                // If the first request fails, nothing is added and the loop never runs, so the
                // count stays 0.
                hasCustomer = response.Users.Any();
                _users.AddRange(response.Users);                
            }            

            // A short page does not stop the loop. Only an empty page or a failed request does, so
            // one extra request always follows the last page with data.
            while (hasCustomer)
            {
                skip = skip + take;
                findCustomerRequest.Paging.Skip = skip;

                response = Agent.SecurityService.FindUser(findCustomerRequest);
                if (response.Success)
                {
                    hasCustomer = response.Users.Any();
                    _users.AddRange(response.Users);
                }
                else
                {
                    hasCustomer = false;
                }
            } 
            
            return _users.Count;
        }

        private void _task_TaskCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                // Shows the header as the name followed by e.UserState in parentheses, for example
                // "Manage User (42)".
                View.HeaderText(string.Format("{0} ({1})", ViewTextHeaderName, (int)e.UserState));
                if (_currentSelectedId.HasValue)
                {
                    // Reselects the record last reported as changed, so the edited user stays
                    // selected after a reload.
                    View.UserGrid.CurrentRow = _currentSelectedId.Value;
                }
                else
                {
                    View.UserGrid.SelectFirstRow();
                }
                View.UserGrid.EndDataBinding();
            }
        }

        private void OnUserChanged(EventArgs.RecordChangedEventArgs<UserCredential> args)
        {
            // The first changed record's Id is remembered so both this handler and a later reload
            // can select it.
            _currentSelectedId = args.Records.FirstOrDefault().Id;
            View.UserGrid.BeginDataBinding();
            // The base helper merges the records into _users according to their state.
            SyncrhonizeList(_users, args.Records, args.RecordState);
            View.UserGrid.EndDataBinding();
            View.UserGrid.CurrentRow = _currentSelectedId.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // RemoveEventHandlers reads _task and _userToken, so it must run before they are
                // nulled.
                RemoveEventHandlers();
                _commandInfo = null;
                _task = null;
                _users = null;
                _userToken = null;
            }
            base.Dispose(disposing);
        }
    }
}
