/*
 * Base for contact editing presenters: it requires a command info, sets the title after the base
 * data initialization, copies the view's contact fields into the Contact object for saving, and
 * publishes record-changed events for that contact. Derived classes must assign Contact before
 * ProcessDataTobeSaved runs, since that method writes to it without a null check.
 */
#region using

using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Contact;

#endregion

namespace Qualetec.Windows.Presenter.Contact
{
    public abstract class ContactPresenter : ModePresenter<IContactView>
    {
        private ContactCommandInfo commandInfo;

        protected ContactPresenter(IContactView view, ContactCommandInfo commandInfo)
            : base(view)
        {
            // Fails at construction so that the CommandInfo property exposed to derived classes is
            // never null.
            if (commandInfo == null)
                throw new ArgumentNullException("commandInfo");
            this.commandInfo = commandInfo;
        }

        protected DorlaBex.Service.Common.DTO.Contact Contact { get; set; }

        protected ContactCommandInfo CommandInfo { get { return commandInfo; } }

        protected override void InitializeData()
        {
            base.InitializeData();
            // The title is set after base.InitializeData, so it reflects whatever data the base
            // initialization has loaded.
            SetTitle();
        }

        protected override void ProcessDataTobeSaved()
        {
            Contact.FirstName = View.Contact.FirstName;
            Contact.LastName = View.Contact.LastName;
            Contact.Title = View.Contact.Title;
            Contact.Phone = View.Contact.Phone;
            Contact.Mobile = View.Contact.Mobile;
            Contact.Email = View.Contact.Email;
            Contact.IsPrimary = View.Contact.IsPrimary;
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // The single contact goes into a one-element array because the event arguments take a
            // collection of records.
            var eventArgs = new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Contact>(new[] { Contact}, recordState);
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Contact>>().Publish(eventArgs);
        }
    }
}
