/*
 * The constructor binds the list and loads the models of whatever make is set, and
 * VehicelMakeChanged, which is internal, repeats that load when the make changes. Change events
 * are merged only for models of the current make, and the selection is set afterwards.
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
    /// Fills the model combo with the models of its current make, again whenever the make changes,
    /// and keeps it in step with models of that make saved elsewhere.
    /// </summary>
    public class ModelComboController : IDisposable
    {
        private ModelComboControl _combo;
        private AsyncBindingList<VehicleModel> _models;
        private SubscriptionToken _modelToken;

        public ModelComboController(ModelComboControl combo)
        {
            _combo = combo;
            _combo.DisplayMember = "Model";
            _combo.ValueMember = "Id";
            _models = _combo.CreateSource();
            VehicelMakeChanged();
            _modelToken = ObserverHelper.GetEvent<RecordChangedEvent<VehicleModel>>().Subscribe(OnModelChanged, ThreadOption.UIThread);
        }

        internal void VehicelMakeChanged()
        {
            // Cleared first, so with no make, or after a failed load, the list is empty rather
            // than holding the last make's models.
            _models.Clear();
            if (!_combo.VehicleMakeId.HasValue)
                return;

            // Value is read only after the HasValue check above.
            var response = Agent.AccountReceivableService.FindVehicleModel(new FindVehicleModelRequest { VehicleMakeId = _combo.VehicleMakeId.Value });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load vehicle models");
                return;
            }

            try
            {
                // The matching end call is in the finally, so binding mode ends even if adding
                // throws.
                _combo.BeginDataBinding();
                _models.AddRange(response.VehicleModels.OrderBy(m => m.Model));
            }
            finally
            {
                _combo.EndDataBinding();
            }
            // Each reload leaves no model selected.
            _combo.ModelId = null;
        }

        private void OnModelChanged(RecordChangedEventArgs<VehicleModel> args)
        {
            // Example: make A is set and an event carries only models of make B; the filter leaves
            // nothing, and the list and selection stay as they were.
            var records = args.Records.Where(m => m.MakeId == _combo.VehicleMakeId).ToList();
            if (!records.Any())
                return;

            var id = _combo.ModelId;
            _models.SyncrhonizeList(records, args.RecordState, (oldModel, newModel) => oldModel.Model = newModel.Model);
            // An added model of this make becomes the selection; otherwise the earlier selection
            // is put back.
            _combo.ModelId = args.RecordState == RecordState.Added ? records.First().Id : id;
        }

        public void Dispose()
        {
            ObserverHelper.GetEvent<RecordChangedEvent<VehicleModel>>().Unsubscribe(_modelToken);
        }
    }
}
