/*
 * Pairs a PrimaryContactTextBox with a hidden ContactListControl popup on the same form, so that a
 * user can pick the owner's primary contact from a grid while the text box shows that contact's
 * full name. The constructor builds the popup and subscribes to customer and contact change events
 * on the UI thread. InitializeContactData queries the service for the owner's primary contact and
 * writes its name inside a data-binding bracket. DisplayContact shows the popup, and its Choose
 * button copies the selected contact's Id back into the text box. Dispose unsubscribes and
 * disposes the popup.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.Desktop.Controls.Color
{
    using Contact = Qualetec.DorlaBex.Service.Common.DTO.Contact;
    using Customer = Qualetec.DorlaBex.Service.Common.DTO.Customer;

    public class PrimaryContactController : IDisposable
    {
        PrimaryContactTextBox primaryControl;
        /// <summary>
        /// Holds the contact last loaded from the service or chosen in the grid; null means no name
        /// is shown.
        /// </summary>
        Contact _contact;
        ContactListControl _control;
        /// <summary>
        /// The tokens are kept only so that RemoveEventHandlers can unsubscribe these exact
        /// subscriptions.
        /// </summary>
        SubscriptionToken _customerToken;
        SubscriptionToken _contactToken;

        public PrimaryContactController(PrimaryContactTextBox control)
        {
            primaryControl = control;
            InitializeControls();
        }

        private void InitializeControls()
        {
            _control = new ContactListControl();
            // OwnerType is set before Setup so the grid is configured for the right kind of owner.
            _control.Grid.OwnerType = primaryControl.OwnerType;
            _control.Setup();
            _control.Visible = false;

            // FindForm works only once the text box sits on a form, so the popup is placed on
            // whatever form holds it at construction time.
            var form = primaryControl.FindForm();

            _control.FormHandler = form as IFormHandler;
            _control.MinimumSize = primaryControl.Size;
            _control.Parent = form;
            _control.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _control.Location = new System.Drawing.Point(primaryControl.Location.X + 19, primaryControl.Location.Y + 72);
            _control.Grid.DisplayCloseButton = true;
            _control.Grid.DisplayDeleteButton = false;

            AddEventHandlers();
        }

        private void AddEventHandlers()
        {
            _control.Grid.ButtonClick += Grid_ButtonClick;
            _control.Leave += Grid_LostFocus;

            // UIThread delivery lets both handlers touch controls directly.
            _customerToken = ObserverHelper.GetEvent<RecordChangedEvent<Customer>>().Subscribe(OnCustomerChanged, ThreadOption.UIThread);
            _contactToken = ObserverHelper.GetEvent<RecordChangedEvent<Contact>>().Subscribe(OnContactChanged, ThreadOption.UIThread);
        }

        private void RemoveEventHandlers()
        {
            _control.Grid.ButtonClick -= Grid_ButtonClick;
            _control.Leave -= Grid_LostFocus;

            ObserverHelper.GetEvent<RecordChangedEvent<Customer>>().Unsubscribe(_customerToken);
            ObserverHelper.GetEvent<RecordChangedEvent<Contact>>().Unsubscribe(_contactToken);
        }

        internal void InitializeContactData()
        {
            // The service query runs before BeginDataBinding, so only the name assignment falls
            // inside the binding bracket.
            PopulateContact();

            primaryControl.BeginDataBinding();
            InitializeContact();
            primaryControl.EndDataBinding();
        }

        private void InitializeContact()
        {
            if (_contact != null)
            {
                primaryControl.ContactName = _contact.FullName;
            }
            else
            {
                primaryControl.ContactName = string.Empty;
            }
        }

        internal void DisplayContact()
        {
            _control.BringToFront();
            _control.Show();
            _control.Select();
        }

        /// <summary>
        /// Builds a popup the same way as InitializeControls, except that it neither sets
        /// Grid.OwnerType nor subscribes to the observer events.
        /// </summary>
        void CreateContactListControl()
        {
            _control = new ContactListControl();
            _control.Setup();

            var form = primaryControl.FindForm();

            _control.FormHandler = form as IFormHandler;
            _control.MinimumSize = primaryControl.Size;
            _control.Parent = form;
            _control.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _control.Location = new System.Drawing.Point(primaryControl.Location.X + 19, primaryControl.Location.Y + 72);
            _control.Grid.DisplayCloseButton = true;
            _control.Grid.DisplayDeleteButton = false;
            _control.Grid.ButtonClick += Grid_ButtonClick;
            _control.Leave += Grid_LostFocus;
        }

        /// <summary>
        /// Leave fires when focus moves out of the popup, so clicking elsewhere closes it.
        /// </summary>
        private void Grid_LostFocus(object sender, EventArgs e)
        {
            HideControl();
        }

        private void Grid_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            // Button types other than Close and Choose are ignored.
            if(buttonType == ButtonType.Close)
            {
                HideControl();
            }
            else if(buttonType == ButtonType.Choose)
            {
                DisplaySelectedContact();
                HideControl();
            }
        }

        private void HideControl()
        {
            _control.Hide();
        }

        private void DisplaySelectedContact()
        {
            // _contact always takes the grid selection, but the text box is rewritten only when
            // the Id differs from the current one.
            _contact = _control.Grid.SelectedContact;

            if(_contact.Id != primaryControl.PrimaryContactId)
            {
                primaryControl.PrimaryContactId = _contact.Id;
                InitializeContact();
            }
        }

        private void PopulateContact()
        {
            var request = new FindContactRequest()
            {
                OwnerId = primaryControl.OwnerId,
                IsPrimary = true
            };

            // FirstOrDefault yields null when the owner has no primary contact, which
            // InitializeContact turns into an empty name.
            _contact = Agent.AccountReceivableService.FindContact(request).Contacts.FirstOrDefault();
        }

        private void OnCustomerChanged(RecordChangedEventArgs<Customer> args)
        {
            // A local copy is used because Dispose sets _control to null.
            var currentControl = _control;

            if (currentControl != null && !currentControl.IsDisposed && args.RecordState == RecordState.Saved)
            {
                var dataSource = currentControl.Grid.CreateSource();
                var customer = args.Records.FirstOrDefault();

                // For example, if a saved customer now points at contact 7 and the grid's row 7 is
                // not yet flagged primary, the grid data is stale and is reloaded.
                if (customer.PrimaryContactId.HasValue)
                {
                    var contact = dataSource.FirstOrDefault(c => c.Id == customer.PrimaryContactId);

                    if (contact != null)
                    {
                        if (!contact.IsPrimary)
                        {
                            currentControl.Grid.RefreshData();
                        }
                    }
                }
            }
        }

        private void OnContactChanged(RecordChangedEventArgs<Contact> args)
        {
            var contactControl = primaryControl;

            if (contactControl != null)
            {
                if (!contactControl.IsDisposed)
                {
                    // Takes the first changed record that belongs to this owner or is the contact
                    // currently shown.
                    var contact = args.Records.FirstOrDefault(c => c.EntityId == contactControl.OwnerId || c.Id == contactControl.PrimaryContactId);

                    if (contact != null)
                    {

                        // If the current primary is 5 and contact 7 is saved as primary, the text
                        // box switches to 7 and reloads; the return skips the clearing check
                        // below.
                        if (contact.IsPrimary && args.RecordState != RecordState.Deleted)
                        {
                            if (contact.Id != contactControl.PrimaryContactId)
                            {
                                contactControl.PrimaryContactId = contact.Id;
                                InitializeContactData();
                                return;
                            }
                        }

                        // If contact 5 loses its primary flag or is deleted, the Id is cleared,
                        // but InitializeContactData still re-queries by OwnerId and may show
                        // another primary contact.
                        if ((!contact.IsPrimary || args.RecordState == RecordState.Deleted) && contact.Id == contactControl.PrimaryContactId)
                        {
                            contactControl.PrimaryContactId = null;	
                            InitializeContactData();
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            if (_control != null)
            {
                // The null check makes a second Dispose do nothing, because _control is cleared
                // below.
                RemoveEventHandlers();
                _control.Dispose();
                _control = null;
            }
        }
    }
}
