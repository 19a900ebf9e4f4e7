/*
 * Creates a new contact for the owner named in CommandInfo. At save time a fresh contact is built
 * and tied to OwnerId, then sent to the account receivable service together with the owner's id
 * and type. A failed call shows a warning and returns false. On success, subscribers of Executed
 * receive the new contact's Id and other screens are told a record was created.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Contact;

namespace Qualetec.Windows.Presenter.Contact
{
    public class AddContactPresenter : ContactPresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddContactPresenter(IContactView view, ContactCommandInfo commandInfo) : base(view, commandInfo)
        {
        }

        protected override void ProcessDataTobeSaved()
        {
            // A fresh contact replaces any earlier one on each save attempt, and it is assigned
            // before the base step runs.
            Contact = DorlaBex.Service.Common.DTO.Contact.CreateNew();
            Contact.EntityId = CommandInfo.OwnerId;
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            var response = Agent.AccountReceivableService.AddContact(new AddContactRequest()
            {
                Contact = Contact,
                OwnerId = CommandInfo.OwnerId,
                OwnerType = (int)CommandInfo.OwnerType
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add contact");
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                // Executed is raised only when a handler is attached, so a screen with no
                // subscribers skips straight to the notification.
                Executed(Contact.Id);
            }

            NotifyChanged(Observer.RecordState.New);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Contact";
        }

    }
}
