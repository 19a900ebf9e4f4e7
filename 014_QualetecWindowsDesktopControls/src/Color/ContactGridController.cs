/*
 * Loads the contacts of the grid's owner into the grid's bound list and routes the grid's add,
 * edit and delete actions to the contact manager. Construction creates the list from the grid,
 * loads it through the receivable service, then hooks grid events and a record-changed
 * subscription. Dispose removes those hooks and releases the cached fonts. Contact changes
 * published anywhere, including the delete path here, come back through that subscription and
 * trigger a full reload when they touch this owner. Primary contacts are sorted first and drawn in
 * bold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Qualetec.Observer;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Common;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Observer.EventNotification;
using Qualetec.Observer.EventArgs;

namespace Qualetec.Windows.Desktop.Controls.Color
{
    using Contact = Qualetec.DorlaBex.Service.Common.DTO.Contact;

    /// <summary>
    /// ContactGrid Controller class that separates the business layer from the presentation 
    /// layer of the ContactGrid user control
    /// </summary>
    public class ContactGridController : IDisposable
    {
        #region Constructor

        private ContactGrid contactGrid;
        /// <summary>
        /// Bound list created by the grid; every reload clears and refills this same instance
        /// rather than replacing it.
        /// </summary>
        private Qualetec.Windows.Controls.AsyncBindingList<Contact> _contacts;

        /// <summary>
        /// Token from the record-changed subscription, kept so Dispose can unsubscribe the exact
        /// handler.
        /// </summary>
        private SubscriptionToken _contactToken;
        private SubscriptionToken _customerToken;

        /// <summary>
        /// Created on the first formatted row from the grid's default font and reused for all later
        /// rows; this controller owns and disposes them.
        /// </summary>
        private Font _boldFont;
        private Font _regularFont;

        /// <summary>
        /// Loading and wiring happen immediately, so the grid's OwnerId must already be set when
        /// the controller is built.
        /// </summary>
        public ContactGridController(ContactGrid contactGrid)
        {
            this.contactGrid = contactGrid;
            InitilizeControl();
        }

        #endregion


        #region Controller

        private void InitilizeControl()
        {
            // The source must exist before InitializeData clears and fills it.
            _contacts = contactGrid.CreateSource();

            InitializeData();
            AddEventHandlers();
        }

        internal void InitializeData()
        {
            // Clearing happens before the request, so a failed load leaves the grid empty.
            _contacts.Clear();

            try
            {
                // Binding is suspended while the list changes; the finally block ends it even on
                // the early return or an exception.
                contactGrid.BeginDataBinding();

                FindContactResponse response = Agent.AccountReceivableService.FindContact(new FindContactRequest
                {
                    OwnerId = contactGrid.OwnerId,
                });

                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to load contact");
                    return;
                }

                // Sorting descending on the flag puts primary contacts first, then orders by name:
                // Bob, Ann (primary) and Carl load as Ann, Bob, Carl.
                _contacts.AddRange(response.Contacts.OrderByDescending(c => c.IsPrimary).ThenBy(c => c.FullName).ToList());
                // On the failure path above this call is skipped, so the button states stay as
                // they were.
                EnableButtons(_contacts.Any());
            }
            finally
            {
                contactGrid.EndDataBinding();
            }
        }

        private void AddEventHandlers()
        {
            contactGrid.ButtonClick += new ButtonClickEventHandler(contactGrid_ButtonClick);
            contactGrid.DoubleClick += new EventHandler(contactGrid_DoubleClick);
            contactGrid.GridResult.RowFormatting += new DataGridViewRowFormatingEventHandler(GridResult_RowFormatting);
            // The handler is requested with the user-interface thread option because it reloads
            // the grid.
            _contactToken = ObserverHelper.GetEvent<RecordChangedEvent<Contact>>().Subscribe(OnContactChanged, ThreadOption.UserInterface);
        }

        /// <summary>
        /// Each removal builds a new delegate, yet it still detaches the earlier one because
        /// delegates to the same method and target compare equal.
        /// </summary>
        private void RemoveEventHandlers()
        {
            contactGrid.ButtonClick -= new ButtonClickEventHandler(contactGrid_ButtonClick);
            contactGrid.DoubleClick -= new EventHandler(contactGrid_DoubleClick);
            contactGrid.GridResult.RowFormatting -= new DataGridViewRowFormatingEventHandler(GridResult_RowFormatting);
            ObserverHelper.GetEvent<RecordChangedEvent<Contact>>().Unsubscribe(_contactToken);
        }

        #endregion
        #region ContactGrid

        /// <summary>
        /// Button types other than Add, Edit and Delete are ignored.
        /// </summary>
        void contactGrid_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    AddContact();
                    break;

                case ButtonType.Edit:
                    EditContact();
                    break;

                case ButtonType.Delete:
                    DeleteContact();
                    break;
            }
        }

        /// <summary>
        /// Double-click reuses the Edit path, so it does nothing when no contact is selected.
        /// </summary>
        void contactGrid_DoubleClick(object sender, EventArgs e)
        {
            contactGrid_ButtonClick(sender, ButtonType.Edit, e);
        }

        void GridResult_RowFormatting(object sender, DataGridViewRowFormatingEventArgs e)
        {
            // A negative row index is a header row, which has no IsPrimary cell.
            if (e.RowIndex > -1)
            {
                DataGridViewRow row = contactGrid.GridResult.Rows[e.RowIndex];
                if ((bool)row.Cells["IsPrimary"].Value)
                {
                    // The bold font is built on the first primary row and then shared by every
                    // later one.
                    row.DefaultCellStyle.Font = _boldFont ?? (_boldFont = new Font(contactGrid.GridResult.DefaultCellStyle.Font, FontStyle.Bold));
                }
                else
                {
                    row.DefaultCellStyle.Font = _regularFont ?? (_regularFont = new Font(contactGrid.GridResult.DefaultCellStyle.Font, FontStyle.Regular));
                }
            }
        }

        #endregion
        #region Interface.Events

        private void AddContact()
        {
            // The new contact is tied to the grid's owner. The list here is refreshed only through
            // OnContactChanged.
            ApplicationManager.Manager<IContactManager>().Execute(new AddCommand(SavingType.Detail, FormModal.Modal, 
                new ContactCommandInfo() { OwnerId = contactGrid.OwnerId, OwnerType = contactGrid.OwnerType }));
        }

        private void EditContact()
        {
            // With nothing selected there is nothing to edit.
            if (ReferenceEquals(null, contactGrid.SelectedContact))
            {
                return;
            }

            // The display mode follows the form that hosts the grid.
            ApplicationManager.Manager<IContactManager>().Execute(new EditCommand(
                new ContactCommandInfo() { OwnerId = contactGrid.OwnerId, OwnerType = contactGrid.OwnerType, UniqueId = contactGrid.SelectedContact.Id }, 
                ApplicationManager.GetFormDisplayMode(contactGrid.FindForm()), SavingType.Detail));
        }

        private void DeleteContact()
        {
            // Confirmation comes before the selection is read, so the prompt appears even when no
            // row is selected.
            if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete Contact") == DialogResult.Yes)
            {
                var contact = contactGrid.SelectedContact;
                if (!ReferenceEquals(null, contact))
                {
                    // The deletion itself runs in the callback given to the manager. On success
                    // the deleted contact is published so subscribers, this controller included,
                    // can react.
                    ApplicationManager.Manager<IContactManager>().Execute(new DeleteCommand(contact.Id), c =>
                    {
                        DeleteContactResponse response = Agent.AccountReceivableService.DeleteContact(new DeleteContactRequest
                        {
                            ContactId = contact.Id,
                        });

                        if (!response.Success)
                        {
                            ApplicationManager.MessageShowWarning(response.Message, "Unable to delete contact");
                            return;
                        }

                        ObserverHelper.GetEvent<RecordChangedEvent<Contact>>().Publish(new RecordChangedEventArgs<Contact>(new Contact[] { contact }, RecordState.Deleted));
                    });
                }
            }
        }

        private void OnContactChanged(RecordChangedEventArgs<Contact> args)
        {
            // Any changed record belonging to this owner triggers a full reload rather than a
            // patch of single rows.
            if (args.Records.Any(c => c.EntityId == contactGrid.OwnerId))
            {
                InitializeData();
            }
        }

        #endregion

        #region Event Proccessing

        /// <summary>
        /// Appends the given contacts and refreshes the button state, then demotes other primaries
        /// in favour of the first primary found in the list.
        /// </summary>
        private void AddContactToList(IList<Contact> contacts)
        {
            _contacts.AddRange(contacts);
            EnableButtons(_contacts.Any());
            EnsureOnlyOnePrimaryContact(_contacts.FirstOrDefault(c => c.IsPrimary));
        }

        private void ModifyContactInTheList(IList<Contact> contacts)
        {
            IEnumerable<Contact> result = null;

            var ids = _contacts.Select(d => d.Id);
            result = _contacts.Where(l => ids.Contains(l.Id));

            if (result.Any())
            {
                foreach (Contact contact in contacts)
                {
                    UpdateExistingRecord(contact, result.Where(d => d.Id == contact.Id).FirstOrDefault());
                }

                EnsureOnlyOnePrimaryContact(contacts.FirstOrDefault(c => c.IsPrimary));
            }
        }

        /// <summary>
        /// Contacts that are not found in the list are skipped.
        /// </summary>
        private void DeleteContactInTheList(IList<Contact> contacts)
        {
            foreach (Contact contact in contacts)
            {
                int index = this._contacts.IndexOf(contact);
                if (index > -1)
                {
                    this._contacts.RemoveAt(index);
                }
            }
        }

        #endregion

        private void UpdateExistingRecord(Contact existing, Contact source)
        {
            existing.FirstName = source.FirstName;
            existing.LastName = source.LastName;
            existing.Title = source.Title;
            existing.Phone = source.Phone;
            existing.Mobile = source.Mobile;
            existing.Email = source.Email;
            existing.IsPrimary = source.IsPrimary;
        }

        /// <summary>
        /// Example: if A and B are both primary and the contact is B, A is cleared and B stays
        /// primary. A null or non-primary contact changes nothing.
        /// </summary>
        private void EnsureOnlyOnePrimaryContact(Contact contact)
        {
            if (!ReferenceEquals(null, contact) && contact.IsPrimary)
            {
                var defaultCustomers = this._contacts.Where(c => c.IsPrimary);
                foreach (Contact defaultContact in defaultCustomers)
                {
                    if (defaultContact.Id != contact.Id)
                    {
                        defaultContact.IsPrimary = false;
                    }
                }
            }
        }

        /// <summary>
        /// Select is toggled only when the grid shows that button.
        /// </summary>
        private void EnableButtons(bool enabled)
        {
            contactGrid.AllowEdit = enabled;
            contactGrid.AllowDelete = enabled;
            if (contactGrid.DisplaySelectButton)
            {
                contactGrid.AllowSelect = enabled;
            }
        }

        /// <summary>
        /// Resources clean up.
        /// </summary>
        public void Dispose()
        {
            // Handlers are removed first, while contactGrid is still set, since the removal reads
            // it.
            this.RemoveEventHandlers();
            this._contacts = null;
            this._contactToken = null;
            this._customerToken = null;
            this.contactGrid = null;
            // The fonts are disposed only if row formatting ever created them.
            if (this._boldFont != null)
            {
                this._boldFont.Dispose();
                this._boldFont = null;
            }
            if (this._regularFont != null)
            {
                this._regularFont.Dispose();
                this._regularFont = null;
            }
        }
    }
}
