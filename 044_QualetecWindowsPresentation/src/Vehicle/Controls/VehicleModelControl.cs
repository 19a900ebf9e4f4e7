/*
 * The name of a vehicle model.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Model;

namespace Qualetec.Windows.Presentation.Vehicle.Controls
{
    public class VehicleModelControl : FieldControl, IVehicleModelControl
    {
        private readonly TextBox _model;

        public VehicleModelControl()
        {
            _model = TextField("Model");
        }

        /// <summary>
        /// Model reads and writes the text box directly, so it returns exactly what was typed:
        /// nothing is trimmed or checked here, and an empty box gives "".
        /// </summary>
        public string Model { get { return _model.Text; } set { _model.Text = value; } }
    }
}
