/*
 * Drives the add-user screen. It binds the view through the base initialization and builds a fresh
 * credential when saving, stamped with the user type and link from the command info. It then asks
 * the security service to add that credential. On success it raises Executed with the user's id
 * and notifies observers of a new record.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.User;
using RecordState = Qualetec.Observer.RecordState;

namespace Qualetec.Windows.Presenter.User
{
    public class AddUserPresenter : UserPresenter
    {
        #region Constructor

        public AddUserPresenter(IUserView view, UserCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        #endregion

        #region Event

        public override event ExecuteItemHandler Executed;

        #endregion

        #region Protected Methods

        protected override void InitializeData()
        {
            // The base initialization runs between BeginDataBinding and EndDataBinding, so the
            // view receives its values as one binding pass.
            View.BeginDataBinding();
                base.InitializeData();
            View.EndDataBinding();

            // Focus moves to the user control only after binding has ended.
            View.User.InitialFocus();
        }

        protected override void ProcessDataTobeSaved()
        {
            // User is replaced with a new credential before the base step runs, so the base step
            // works on this fresh object.
            User = UserCredential.CreateNew();

            // Without command info, the type and link keep whatever CreateNew gave them.
            if (CommandInfo != null)
            {
                User.UserTypeId = (int) CommandInfo.UserType;
                User.LinkGuid = CommandInfo.LinkGuid;
            }

            base.ProcessDataTobeSaved();
        }
        protected override bool Execute()
        {
            var response = Agent.SecurityService.AddUser(new AddUserRequest { User = User});
            // On failure the service message is shown as a warning and false is returned; a
            // success returns true.
            if (! response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add user");
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(User.Id);
            }
            
            // Listeners hear about the id first, then observers get RecordState.New.
            NotifyChanged(RecordState.New);
        }

        protected override void SetTitle()
        {
            View.Title = "Add User";
        }
        #endregion
    }
}
