/*
 * Base for the presenters of the single-user form. It copies the fields of a UserCredential into
 * the view and back before saving. It fetches the user by the view's UniqueId, including inactive
 * users. After a change it publishes a record-changed event that FindUserPresenter handles. The
 * User property must be set before InitializeUser or ProcessDataTobeSaved runs.
 */
namespace Qualetec.Windows.Presenter.User
{
    using Qualetec.DorlaBex.Proxy;
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common.Response;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.Observer;
    using Qualetec.Windows.Common.CommandInfos;
    using Qualetec.Windows.Common.Presenter;
    using Qualetec.Windows.View.User;
    using System.Linq;

    using EventNotification = Observer.EventNotification;
    using EventArgs = Observer.EventArgs;

    public abstract class UserPresenter : ModePresenter<IUserView>
    {
        private UserCommandInfo commandInfo;

        protected UserPresenter(IUserView view, UserCommandInfo commandInfo) : base(view)
        {
            this.commandInfo = commandInfo;
        }

        protected UserCredential User
        {
            get;
            set;
        }

        protected UserCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            this.SetTitle();
        }

        /// <summary>
        /// Copies the five edited fields from the form into User, the reverse of InitializeUser.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            this.User.FirstName = View.User.FirstName;
            this.User.LastName = View.User.LastName;
            this.User.UserName = View.User.UserName;
            this.User.Password = View.User.Password;
            this.User.IsActive = View.User.IsActive;
        }

        protected void InitializeUser()
        {
             View.User.FirstName = User.FirstName;
             View.User.LastName = User.LastName;
             View.User.UserName = User.UserName;
             View.User.Password = User.Password;
             View.User.IsActive = User.IsActive;
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Wraps the single user in an array, because the event carries a list of records; the
            // subscriber reselects the first record's Id.
            ObserverHelper.GetEvent<EventNotification.RecordChangedEvent<UserCredential>>().Publish(new EventArgs.RecordChangedEventArgs<UserCredential>(new[] { this.User }, recordState));
        }

        protected UserCredential GetUser()
        {
            // IncludeInActiveUser lets deactivated accounts still be loaded for editing.
            FindUserCredentialResponse response = Agent.SecurityService.FindUser(new FindUserCredentialRequest { UserId = View.UniqueId, IncludeInActiveUser = true });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update user");
            }
            // Returns null when the service sends back no users, and also after the warning if the
            // response has an empty list.
            return response.Users.FirstOrDefault();
        }

        /// <summary>
        /// Empty hook that InitializeData calls after base initialization, so subclasses can set
        /// the form title.
        /// </summary>
        protected virtual void SetTitle()
        {

        }
    }
}
