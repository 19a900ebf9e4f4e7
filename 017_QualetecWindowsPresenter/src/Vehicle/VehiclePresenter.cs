/*
 * Base for the vehicle form presenters. It keeps the Vehicle being edited and moves its data to
 * and from the view through the Utilities data-binding helpers. It publishes record-changed events
 * for Vehicle. It also handles the view's picture events: browsing loads an image file of up to
 * 1,000,000 bytes into the view, and removing clears the picture. The picture handlers are
 * attached in PreparePresenter and detached in Dispose.
 */
namespace Qualetec.Windows.Presenter.Vehicle
{
    using System;
    using System.Drawing;
    using System.IO;

    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Service.Common.Response;
    using Qualetec.Observer;
    using Qualetec.Windows.Common;
    using Qualetec.Windows.Common.CommandInfos;
    using Qualetec.Windows.Common.Presenter;
    using Qualetec.Windows.View.Vehicle;

    using EventNotification = Observer.EventNotification;
    using EventArgs = Observer.EventArgs;

    public abstract class VehiclePresenter : ModePresenter<IVehicleView>
    {
        private VehicleCommandInfo _commandInfo;

        protected VehiclePresenter(IVehicleView view, VehicleCommandInfo commandInfo) : base(view)
        {
            _commandInfo = commandInfo;
        }

        protected Vehicle Vehicle { get; set; }

        protected VehicleCommandInfo CommandInfo
        {
            get { return _commandInfo; }
        }

        public override void PreparePresenter()
        {
            // Handlers are attached before base preparation so the picture events are wired before
            // any later setup runs.
            AddEventHandlers();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();
            SetTitle();
        }

        protected virtual void InitializeVehicleData()
        {            
            // MakeId is set to null on the view before Utilities.DataBind copies Vehicle onto it.
            View.Vehicle.MakeId = null;
            Utilities.DataBind(Vehicle, View.Vehicle);
        }

        protected override void ProcessDataTobeSaved()
        {
            // Copies in the opposite direction to InitializeVehicleData, from the view into
            // Vehicle.
            Utilities.DataUpdate(View.Vehicle, Vehicle);
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Publishes the one changed vehicle, wrapped in an array, with its record state.
            ObserverHelper.GetEvent<EventNotification.RecordChangedEvent<Vehicle>>().Publish(new EventArgs.RecordChangedEventArgs<Vehicle>(new[] { this.Vehicle }, recordState));
        }

        private void AddEventHandlers()
        {
            View.Vehicle.RemovePicture += Vehicle_RemovePicture;
            View.Vehicle.BrowsePicture += Vehicle_BrowsePicture;
        }

        private void RemoveEventHandlers()
        {
            View.Vehicle.RemovePicture -= Vehicle_RemovePicture;
            View.Vehicle.BrowsePicture -= Vehicle_BrowsePicture;
        }

        private void Vehicle_BrowsePicture(object sender, System.EventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                // Only JPEG and PNG extensions are offered, and only one file can be chosen.
                dialog.Filter = "Image Files|*.jpg;*.jpeg;*.png";
                dialog.Multiselect = false;
                dialog.Title = "Car Image";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FileInfo fileInfo = new FileInfo(dialog.FileName);
                    // The size check covers 1 to 1,000,000 bytes. A 1,000,000-byte file is loaded,
                    // while a 1,000,001-byte file falls through to the oversized warning and the
                    // view's picture is left unchanged.
                    if (fileInfo.Length > 0 && fileInfo.Length <= 1000000)
                    {
                        View.Vehicle.Picture = File.ReadAllBytes(fileInfo.FullName);
                    }
                    else if (fileInfo.Length == 0)
                    {
                        ApplicationManager.MessageShowWarning("The selected image file is empty.", "Empty Image");
                    }
                    else
                    {
                        // {0:N0} formats the byte count with group separators for the current
                        // culture, for example 1,500,000.
                        ApplicationManager.MessageShowWarning(string.Format("Your image is too large. The current size is {0:N0} bytes.\r\nPlease reduce your image size by resizing it up to 1MB or 305 x 165.", fileInfo.Length), "Oversized Image");
                    }
                }
            }
        }

        private void Vehicle_RemovePicture(object sender, System.EventArgs e)
        {
            // Setting the picture to null clears it.
            View.Vehicle.Picture = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the view's picture events before the base class disposes.
                RemoveEventHandlers();
                _commandInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}
