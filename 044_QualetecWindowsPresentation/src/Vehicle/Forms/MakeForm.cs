/*
 * Add/edit a vehicle make.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Vehicle.Controls;
using Qualetec.Windows.View.Make;

namespace Qualetec.Windows.Presentation.Vehicle.Forms
{
    /// <summary>
    /// The attribute names MakeFormBuilder as the builder, and that builder's CreateForm creates
    /// this form.
    /// </summary>
    [AutoFormSettings(Title = "Make", FormBuilder = typeof(MakeFormBuilder))]
    public class MakeForm : ModeForm, IMakeView
    {
        private readonly VehicleMakeControl _make;

        public MakeForm()
        {
            // The make control is the form's one part.
            _make = Part("Make", new VehicleMakeControl());
            // The client area is fixed at 400 by 120 pixels.
            ClientSize = new System.Drawing.Size(400, 120);
        }

        public IVehicleMakeControl VehicleMake { get { return _make; } }
    }
}
