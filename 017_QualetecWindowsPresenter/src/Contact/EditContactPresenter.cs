/*
 * Loads one existing contact by the view's UniqueId, copies its fields into the view, and on save
 * sends the edited contact back through UpdateContact with the owner's id and type. Failure shows
 * a warning and returns false. Success raises Executed with the contact's Id and announces an edit
 * to other screens. The window title is built from the loaded contact's names, so it relies on
 * Contact being set first.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Contact;

namespace Qualetec.Windows.Presenter.Contact
{
    public class EditContactPresenter : ContactPresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditContactPresenter(IContactView view, ContactCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            // The contact must be fetched before the view fields are filled, since
            // InitializeContactData reads from it.
            Contact = GetContact();

            View.BeginDataBinding();

            InitializeContactData();

            base.InitializeData();

            View.EndDataBinding();
        }

        protected override bool Execute()
        {
            var response = Agent.AccountReceivableService.UpdateContact(new UpdateContactRequest()
            {
                Contact = Contact,
                OwnerId = CommandInfo.OwnerId,
                OwnerType = (int)CommandInfo.OwnerType
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to edit contact");
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(Contact.Id);
            }

            NotifyChanged(Observer.RecordState.EditData);
        }

        protected override void SetTitle()
        {
            // With FirstName "A" and LastName "B" the title reads "Edit Contact -- (A B)".
            View.Title = string.Format("Edit Contact -- ({0} {1})", Contact.FirstName, Contact.LastName);
        }

        private DorlaBex.Service.Common.DTO.Contact GetContact()
        {
            return Agent.AccountReceivableService
                    .FindContact(new FindContactRequest() { ContactId = View.UniqueId })
                    .Contacts
                    .FirstOrDefault();
        }

        private void InitializeContactData()
        {
            // These assignments run between BeginDataBinding and EndDataBinding in InitializeData,
            // and only the fields listed here are copied into the view.
            View.Contact.FirstName = Contact.FirstName;
            View.Contact.LastName = Contact.LastName;
            View.Contact.Title = Contact.Title;
            View.Contact.Phone = Contact.Phone;
            View.Contact.Mobile = Contact.Mobile;
            View.Contact.Email = Contact.Email;
            View.Contact.IsPrimary = Contact.IsPrimary;
        }
    }
}
