/*
 * Drives the edit-user screen. It loads the existing user and binds it to the view. It sends
 * changes through the security service's UpdateUser call and warns with the service message when
 * that fails. On success it raises Executed with the user's id and notifies observers of an edited
 * record. User must be loaded before SetTitle, because the title is built from the user's names.
 */
using  Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View;
using Qualetec.Windows.View.User;
using RecordState = Qualetec.Observer.RecordState;

namespace Qualetec.Windows.Presenter.User
{
    public class EditUserPresenter : UserPresenter
    {
        #region Constructor

        public EditUserPresenter(IUserView view, UserCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        #endregion

        #region Event

        public override event ExecuteItemHandler Executed;

        #endregion
        #region IPresenter
        public override void PreparePresenter()
        {
            base.PreparePresenter();
        }
        #endregion

        #region Protected Methods

        protected override void InitializeData()
        {
            // User is fetched before binding starts, so both the base initialization and
            // InitializeUser see the loaded record.
            User = GetUser();

            // The finally block ensures EndDataBinding runs even if either initialization step
            // throws.
            try
            {
                View.BeginDataBinding();
                base.InitializeData();

                InitializeUser();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            var response = Agent.SecurityService.UpdateUser(new UpdateUserRequest { User = User });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update user");
            }

            // A false result means the save did not go through, and the warning has already been
            // shown.
            return response.Success;

        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(User.Id);
            }
            
            // Executed is raised first, then observers are told with RecordState.Edit rather than
            // New.
            NotifyChanged(RecordState.Edit);
        }

        protected override void SetTitle()
        {
            // For FirstName "Ann" and LastName "Lee" the title is "Edit User -- Ann Lee"; a null
            // name formats as empty text.
            View.Title = string.Format("Edit User -- {0} {1}", User.FirstName, User.LastName);
        }

        #endregion


    }
}
