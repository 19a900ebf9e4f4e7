/*
 * Keeps a contact combo's list in step with one owner's contacts: it loads them from the service
 * in the background and applies later add, update and delete notifications. The constructor
 * requires a combo that already has an owner type, takes its binding list and subscribes to
 * contact record-change events until the combo is disposed. InitializeContactData loads the list.
 * Add, edit and delete go through the contact manager, and the list itself changes only in
 * OnContactChanged, so a delete that succeeds publishes a Deleted event that this same controller
 * receives. Loading turns off list-change notifications until the background fetch finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Controls;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Desktop.Controls.Contact.Controllers
{
    using Contact = Qualetec.DorlaBex.Service.Common.DTO.Contact;

    public class ContactsComboController
    {
        #region Variables

        ContactsCombo _combo;
        AsyncBindingList<EntitySummaryName> _contacts;
        SubscriptionToken _contactToken;

        #endregion

        public ContactsComboController( ContactsCombo combo)
        {
            if (combo == null)
                throw new ArgumentNullException("combo");
            // The owner type is checked here, but the owner id is not, because
            // InitializeContactData tolerates an empty id.
            if(combo.OwnerType == TordeMex.EntityType.None)
                throw new ArgumentException("Ownertype");

            _combo = combo;
            _contacts = _combo.CreateSource();
            _combo.AutoComplete = true;
            AddEventHandlers();
        }

        #region Internal Methods

        /// <summary>
        /// An empty owner id leaves the list cleared without querying the service.
        /// </summary>
        internal void InitializeContactData()
        {
            _contacts.Clear();
            if (_combo.OwnerId != Guid.Empty)
                PopulateContacts();
        }

        internal void AddContact()
        {
            // Adds the combo's current owner to the new contact's data; this method does not
            // update the list itself.
            ApplicationManager.Manager<IContactManager>().Execute(new AddCommand(SavingType.Persist, FormModal.Modal,
                                                                                 new ContactCommandInfo
                                                                                     {
                                                                                         OwnerId = _combo.OwnerId,
                                                                                         OwnerType = _combo.OwnerType
                                                                                     }));
        }

        internal void EditContact()
        {
            // The form display mode is taken from the form that hosts the combo.
            ApplicationManager.Manager<IContactManager>().Execute(new EditCommand(new ContactCommandInfo
                                                                                  {
                                                                                      UniqueId = _combo.ContactId,
                                                                                      OwnerId = _combo.OwnerId, 
                                                                                      OwnerType = _combo.OwnerType
                                                                                  }, 
                                                                                  ApplicationManager.GetFormDisplayMode(_combo.FindForm()), SavingType.Persist));
        }

        internal void DeleteContact()
        {
            // The id is read before the confirmation dialog, so the contact deleted is the one
            // selected when the request began.
            var selectedId = _combo.ContactId;
            if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?",
                                      "Delete Contact") == DialogResult.Yes)
            {
                try
                {
                    ApplicationManager.ApplicationBusy(true);
                    ApplicationManager.Manager<IContactManager>().Execute(new DeleteCommand(selectedId), new ExecuteService<Agent>( c =>
                    {
                        var response = Agent.AccountReceivableService.DeleteContact(new DeleteContactRequest
                        {
                            ContactId = selectedId
                        });
                        // Only the id is set on the published contact, which is enough for
                        // OnContactChanged to remove it and clear the selection.
                        if (response.Success)
                        {
                            var deletedContact = new Contact { Id = selectedId};
                            ObserverHelper.GetEvent<RecordChangedEvent<Contact>>().Publish(new RecordChangedEventArgs<Contact>(new[] { deletedContact }, RecordState.Deleted));
                            
                        }
                        else
                        {
                            ApplicationManager.MessageShowWarning(response.Message, "Unable to delete Contact");
                        }
                    }));
                }
                finally
                {
                    // Runs even if Execute throws, so the busy state is not left on.
                    ApplicationManager.ApplicationBusy(false);
                }
            }
        }
        #endregion
        #region Private Member Functions

        void AddEventHandlers()
        {
            _combo.Disposed += _combo_Disposed;
            // PublisherThread runs OnContactChanged on whatever thread publishes the event. The
            // token is kept so the same subscription can be removed on dispose.
            _contactToken = ObserverHelper.GetEvent<RecordChangedEvent<Contact>>().Subscribe(OnContactChanged,
                                                                                             ThreadOption.
                                                                                                 PublisherThread);
        }

        void RemoveEventHandlers()
        {
            _combo.Disposed -= _combo_Disposed;
            ObserverHelper.GetEvent<RecordChangedEvent<Contact>>().Unsubscribe(_contactToken);
        }

        /// <summary>
        /// When the combo is disposed, the subscription to the shared event is dropped so the
        /// controller no longer receives notifications.
        /// </summary>
        void _combo_Disposed(object sender, EventArgs e)
        {
            RemoveEventHandlers();
        }

        private void OnContactChanged(RecordChangedEventArgs<Contact> args)
        {
            // The selected id is captured before synchronizing, since rebuilding the list can
            // change the combo's selection.
            var selectedId = _combo.ContactId;
            // Added records are filtered to this owner, so contacts added for other owners are
            // ignored. Update and delete events are applied unfiltered.
            var records = args.RecordState == RecordState.Add
                              ? args.Records.Where(c => c.EntityId == _combo.OwnerId).ToList()
                              : args.Records.ToList();
            if (args.RecordState == RecordState.Add && records.Count == 0)
                return;
            // Null phone numbers become empty strings; Description joins first and last name with
            // a space.
            var sourceContacts = records.Select( c => new EntitySummaryName()
            {
                 Id = c.Id, ParentId = c.EntityId, Description = string.Format("{0} {1}", c.FirstName, c.LastName),
                 Email = c.Email, Phone = c.Phone == null ? "" : c.Phone.ToString(), Mobile = c.Mobile == null ? "" : c.Mobile.ToString()
            });
            Utilities.SyncrhonizeList(_contacts, sourceContacts.ToList(),
                                      args.RecordState, Utilities.UpdateExistingRecord);
            switch (args.RecordState)
            {
                case RecordState.Add:
                    _combo.ContactId = records.First().Id;
                    break;
                case RecordState.Update:
                    _combo.ContactId = selectedId;
                    break;
                case RecordState.Deleted:
                    // If the deleted records include the selected contact, the selection is
                    // cleared to Guid.Empty; otherwise the previous selection is restored.
                    _combo.ContactId = records.Any(c => c.Id == selectedId) ? Guid.Empty : selectedId;
                    break;
            }
        }

        void PopulateContacts()
        {
            BeginLoading();
            // The current context is captured here, on the calling thread, because the Finally
            // callback runs on a pool thread.
            var ui = System.Threading.SynchronizationContext.Current;
            // GetContacts is enumerated on the default scheduler, so the service call and each Add
            // run off the calling thread while list notifications are off. Finally runs after
            // completion or error and posts EndLoading back to the captured context, or calls it
            // directly when there is none.
            GetContacts().ToObservable(Scheduler.Default).ObserveOn(Scheduler.Default)
                .Finally(() => { if (ui == null) EndLoading(); else ui.Post(_ => EndLoading(), null); }).Subscribe(contact => _contacts.Add(contact),
                ex => ApplicationManager.MessageShowWarning(ex.Message, "Unable to load contacts"));
        }

        private void BeginLoading()
        {
            // List-change events stay off while items are added; EndLoading must follow to turn
            // them back on.
            _contacts.RaiseListChangedEvents = false;
            _combo.BeginBinding();
        }

        private void EndLoading()
        {
            _contacts.RaiseListChangedEvents = true;
            // A single reset refreshes the bound combo once with the whole list instead of once
            // per item.
            _contacts.ResetBindings();
            _combo.EndBinding();
        }

        /// <summary>
        /// Being an iterator, it sends no request until enumerated. A failed response throws, which
        /// PopulateContacts receives as an error and shows as a warning.
        /// </summary>
        IEnumerable<EntitySummaryName> GetContacts()
        {
            var response = Agent.AccountReceivableService.FindContactNameSummary(new FindEntitySummaryNameRequest { ParentId = _combo.OwnerId});
            if(!response.Success)
                throw new Exception(response.Message);
            foreach (var contact in response.EntityNames)
            {
                yield return contact;
            }
        }

        #endregion

    }
}
