/*
 * Loads every location into the combo's bound list as soon as it is constructed, then listens for
 * location change events and merges each one into that list, setting the selection afterwards. Add
 * and Edit only hand a command to the location manager. Delete asks first, calls the product
 * service inside a command and, on success, publishes a Deleted event, which returns here through
 * OnLocationChanged. The subscription ends when the combo is disposed or Dispose is called.
 */
using System;
using System.Linq;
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
using Qualetec.Windows.Manager.Contracts;
namespace Qualetec.Windows.Desktop.Controls.Product.Controllers
{
    public class LocationsComboController : IDisposable
    {
        private LocationsCombo _combo;
        private AsyncBindingList<Location> _locations;
        private SubscriptionToken _locationToken;
        public LocationsComboController(LocationsCombo combo)
        {
            _combo = combo;
            // The list must be bound before PopulateLocations adds to it; the subscription follows
            // the load.
            _locations = _combo.CreateSource();
            PopulateLocations();
            AddEventHandlers();
        }
        internal void AddLocation()
        {
            // Nothing is added to the list here; in this class the list changes only through
            // OnLocationChanged.
            ApplicationManager.Manager<ILocationManager>()
                .Execute(new AddCommand(SavingType.Local, FormModal.Independent, null));
        }

        internal void EditLocation()
        {
            // With no selection, GetValueOrDefault gives Guid.Empty, and that is the id sent.
            var selectedId = _combo.LocationId.GetValueOrDefault();
            ApplicationManager.Manager<ILocationManager>()
                .Execute(new EditCommand(new LocationCommandInfo { UniqueId = selectedId },
                    FormModal.Independent, SavingType.Local));
        }

        internal void DeleteLocation()
        {
            var selectedId = _combo.LocationId.GetValueOrDefault();
            // Guid.Empty means nothing is selected: no prompt is shown and no call is made.
            if (selectedId != Guid.Empty)
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?",
                                                        "Delete Location") == DialogResult.Yes)
                    try
                    {
                        // The busy state is cleared in the finally even when Execute or the
                        // service throws.
                        ApplicationManager.ApplicationBusy(true);
                        ApplicationManager.Manager<ILocationManager>()
                            .Execute(new DeleteCommand(selectedId),
                                     new ExecuteService<Agent>(c =>
                                     {
                                         var response = Agent.ProductService.DeleteLocation(new DeleteLocationRequest { LocationId = selectedId });
                                         // Only a successful delete is published, as a Location
                                         // carrying only the Id; this controller's own
                                         // OnLocationChanged is among the receivers.
                                         if (response.Success)
                                             ObserverHelper.GetEvent<RecordChangedEvent<Location>>()
                                                 .Publish(new RecordChangedEventArgs<Location>(new[] { new Location { Id = selectedId } }, RecordState.Deleted));
                                         else
                                             ApplicationManager.MessageShowWarning(response.Message, "Unable to delete location");
                                     }));
                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                    }
        }

        private void AddEventHandlers()
        {
            _combo.Disposed += _combo_Disposed;
            // Handled on the UI thread, where the bound list can change; the token is kept for
            // unsubscribing.
            _locationToken = ObserverHelper.GetEvent<RecordChangedEvent<Location>>()
                .Subscribe(OnLocationChanged, ThreadOption.UIThread);
        }

        private void RemoveEventHandlers()
        {
            _combo.Disposed -= _combo_Disposed;
            ObserverHelper.GetEvent<RecordChangedEvent<Location>>().Unsubscribe(_locationToken);
        }

        private void PopulateLocations()
        {
            // Runs from the constructor; on failure a warning is shown and the list stays empty.
            var response = Agent.ProductService.FindLocation(new FindLocationRequest());
            if (response.Success)
                _locations.AddRange(response.Locations);
            else
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load locations");
        }

        void _combo_Disposed(object sender, EventArgs e)
        {
            RemoveEventHandlers();
        }

        private void OnLocationChanged(RecordChangedEventArgs<Location> args)
        {
            // Read before syncing, because the sync can change the selection; the Modified case
            // puts it back.
            var id = _combo.LocationId;
            // For an item already in the list, only LocationName is copied across.
            _locations.SyncrhonizeList(args.Records, args.RecordState, (oldObj, newObj) => oldObj.LocationName = newObj.LocationName);
            switch (args.RecordState)
            {
                case RecordState.New:
                    // A new location becomes the selection: the first record in the event.
                    _combo.LocationId = args.Records.FirstOrDefault().Id;
                    break;
                case RecordState.Modified:
                    _combo.LocationId = id;
                    break;
                case RecordState.Deleted:
                    // Any deletion clears the selection, whichever location was removed.
                    _combo.LocationId = null;
                    break;
            }
        }

        public void Dispose()
        {
            // Both Dispose and the combo's Disposed event end the subscription.
            RemoveEventHandlers();
        }
    }
}
