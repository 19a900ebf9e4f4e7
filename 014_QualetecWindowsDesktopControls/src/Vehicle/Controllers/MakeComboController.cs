/*
 * The constructor names the display and value members, binds the list, loads it and then
 * subscribes. From then on, each VehicleMake change event is merged into the list and the
 * selection is set afterwards.
 */
namespace Qualetec.Windows.Desktop.Controls.Vehicle.Controllers
{
    using System;
    using System.Linq;
    using Qualetec.DorlaBex.Proxy;
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.Observer;
    using Qualetec.Observer.EventArgs;
    using Qualetec.Observer.EventNotification;
    using Qualetec.Windows.Common;
    using Qualetec.Windows.Controls;

    /// <summary>
    /// Fills the make combo with every vehicle make and keeps it in step with makes saved elsewhere;
    /// a make just added becomes the selection.
    /// </summary>
    public class MakeComboController : IDisposable
    {
        private MakeComboControl _combo;
        private AsyncBindingList<VehicleMake> _makes;
        private SubscriptionToken _makeToken;

        public MakeComboController(MakeComboControl combo)
        {
            _combo = combo;
            _combo.DisplayMember = "Make";
            _combo.ValueMember = "Id";
            _makes = _combo.CreateSource();
            PopulateMakes();
            _makeToken = ObserverHelper.GetEvent<RecordChangedEvent<VehicleMake>>().Subscribe(OnMakeChanged, ThreadOption.UIThread);
        }

        private void PopulateMakes()
        {
            // On failure the warning is shown and nothing is added; the constructor still makes
            // the subscription.
            var response = Agent.AccountReceivableService.FindVehicleMake(new FindVehicleMakeRequest());
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load vehicle makes");
                return;
            }

            try
            {
                // EndBinding sits in the finally, so the combo leaves binding mode even if adding
                // throws.
                _combo.BeginBinding();
                // Sorted by name before adding: Volvo, Audi, Ford go in as Audi, Ford, Volvo.
                _makes.AddRange(response.VehicleMakes.OrderBy(m => m.Make));
            }
            finally
            {
                _combo.EndBinding();
            }
            // After a load, no make is selected.
            _combo.MakeId = null;
        }

        private void OnMakeChanged(RecordChangedEventArgs<VehicleMake> args)
        {
            var id = _combo.MakeId;
            _makes.SyncrhonizeList(args.Records, args.RecordState, (oldMake, newMake) => oldMake.Make = newMake.Make);
            // An added make becomes the selection; for any other change, the selection read before
            // the sync is put back.
            _combo.MakeId = args.RecordState == RecordState.Added ? args.Records.First().Id : id;
        }

        public void Dispose()
        {
            ObserverHelper.GetEvent<RecordChangedEvent<VehicleMake>>().Unsubscribe(_makeToken);
        }
    }
}
