/*
 * Add/edit vehicle.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Vehicle.Controls;
using Qualetec.Windows.View.Vehicle;

namespace Qualetec.Windows.Presentation.Vehicle.Forms
{
    [AutoFormSettings(Title = "Vehicle", FormBuilder = typeof(VehicleFormBuilder))]
    public class VehicleForm : ModeForm, IVehicleView
    {
        private readonly VehicleControl _vehicle;

        public VehicleForm()
        {
            _vehicle = Part("Vehicle", new VehicleControl());
        }

        public IVehicleControl Vehicle { get { return _vehicle; } }
        /// <summary>
        /// Make and Model are read-only here and pass straight through to the vehicle control.
        /// </summary>
        public string Make { get { return _vehicle.Make; } }
        public string Model { get { return _vehicle.Model; } }

        /// <summary>
        /// The control's Setup runs before the base preparation, so the vehicle control is set up
        /// before the base class prepares the view.
        /// </summary>
        public override void PrepareView()
        {
            _vehicle.Setup();
            base.PrepareView();
        }
    }
}
