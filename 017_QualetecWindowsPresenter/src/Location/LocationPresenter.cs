/*
 * Base class for location editing screens that holds one Location record and moves its name
 * between the record and the view. GetLocation loads the record from the product service by the
 * view's UniqueId; a derived class stores it in Location, and InitializeLocationData then shows
 * it. Before saving, ProcessDataTobeSaved copies the edited name back, and NotifyChanged publishes
 * the record to change subscribers.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.View.Location;
using Qualetec.Windows.View.PaymentTerm;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presenter.Location
{
    /// <summary>
    /// Responsible in binding, initializing data, and interacting with the view
    /// </summary>
    public abstract class LocationPresenter : ModePresenter<ILocationView>
    {
        private LocationCommandInfo _commandInfo;

        protected LocationPresenter(ILocationView view, LocationCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }

        protected LocationCommandInfo CommandInfo
        {
            get { return _commandInfo; }
        }

        protected DTO.Location Location { get; set; }

        protected override void ProcessDataTobeSaved()
        {
            // Only the name is copied back. Unlike InitializeLocationData, this has no null check,
            // so Location must already be set.
            Location.LocationName = View.Location.LocationName;
        }

        protected void InitializeLocationData()
        {
            // When no record has been loaded, the view keeps whatever name it already shows.
            if (Location == null) return;
            View.Location.LocationName = Location.LocationName;
        }

        protected DTO.Location GetLocation()
        {
            var response =
           Agent.ProductService.FindLocation(new FindLocationRequest { LocationId = View.UniqueId }) as FindLocationResponse;

            // On failure the service message is shown as a warning and null is returned, so
            // callers must handle a missing record.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to get location");
                return null;
            }

           // Takes the first matching location, or null when the service returns an empty list.
           return response.Locations.FirstOrDefault();
        }

        protected void NotifyChanged(Observer.RecordState recordState)
        {
            // Wraps the current Location in a one-element array, so subscribers to location change
            // events receive just this record with the given state.
            ObserverHelper.GetEvent<RecordChangedEvent<DTO.Location>>().Publish(new RecordChangedEventArgs<DTO.Location>(new [] {Location}, recordState));
        }
    }
}
