/*
 * Sets up the location screen for creating a record. PreparePresenter sets the fixed title before
 * the base preparation, and ProcessDataTobeSaved swaps in a new Location from CeateNew. Execute
 * sends it to the product service's AddLocation and shows the service message as a warning when
 * that fails. OnSaved raises Executed with the location's Id first and then notifies observers of
 * an Add.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Location;

namespace Qualetec.Windows.Presenter.Location
{
    public class AddLocationPresenter : LocationPresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddLocationPresenter(
            ILocationView view,
            LocationCommandInfo commandInfo
        )
            : base(view, commandInfo)
        {

        }

        #region Public Methods

        public override void PreparePresenter()
        {
            SetTitle();
            base.PreparePresenter();
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void ProcessDataTobeSaved()
        {
            Location = Qualetec.DorlaBex.Service.Common.DTO.Location.CeateNew();
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            // The single Location is wrapped in a one-element array because the request's
            // Locations member is an array.
            var response = Qualetec.DorlaBex.Proxy.Agent.ProductService.AddLocation(new AddLocationRequest()
            {
                Locations = new Qualetec.DorlaBex.Service.Common.DTO.Location[] { Location }
            });

            if (!response.Success)
                Qualetec.Windows.ApplicationManager.MessageShowWarning(response.Message, "Unable to add location");

            // Returns the service's success flag; the warning above appears only when it is false.
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
                Executed(Location.Id);

            NotifyChanged(Observer.RecordState.Add);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Location";
        }

        #endregion Protected Methods
    }
}
