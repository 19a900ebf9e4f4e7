/*
 * Sets up the location screen for editing. InitializeData assigns Location from GetLocation, fills
 * the view between BeginDataBinding and EndDataBinding, and sets the title last. Execute sends the
 * edited record to the product service's UpdateLocation and shows the service message as a warning
 * on failure. OnSaved raises Executed before notifying observers of an Update.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Location;

namespace Qualetec.Windows.Presenter.Location
{
    public class EditLocationPresenter : LocationPresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditLocationPresenter(
            ILocationView view,
            LocationCommandInfo commandInfo
        )
            : base(view, commandInfo)
        {

        }

        #region Protected Methods

        protected override void InitializeData()
        {
            try
            {
                Location = GetLocation();
                View.BeginDataBinding();
                InitializeLocationData();
                base.InitializeData();
                // SetTitle runs only after Location is assigned, because the title reads its
                // LocationName; a location named Bay 3 gives "Update Location -- Bay 3".
                SetTitle();
            }
            finally
            {
                // This sits in finally so the view always leaves data-binding mode, even when
                // loading or initializing throws.
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            var response = Qualetec.DorlaBex.Proxy.Agent.ProductService.UpdateLocation(new UpdateLocationRequest()
            {
                Locations = new Qualetec.DorlaBex.Service.Common.DTO.Location[] { Location }
            });

            if (!response.Success)
                Qualetec.Windows.ApplicationManager.MessageShowWarning(response.Message, "Unable to update location");

            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
                Executed(Location.Id);

            NotifyChanged(Observer.RecordState.Update);
        }

        protected override void SetTitle()
        {
            if (Location == null) return;
            View.Title = string.Format("Update Location -- {0}", Location.LocationName);
        }

        #endregion Protected Methods
    }
}
