/*
 * The name of a vehicle make.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Make;

namespace Qualetec.Windows.Presentation.Vehicle.Controls
{
    /// <summary>
    /// Holds one text field for the make's name.
    /// </summary>
    public class VehicleMakeControl : FieldControl, IVehicleMakeControl
    {
        private readonly TextBox _make;

        public VehicleMakeControl()
        {
            _make = TextField("Make");
        }

        /// <summary>
        /// Make reads and writes the text box directly, so it returns exactly what was typed:
        /// nothing is trimmed or checked here.
        /// </summary>
        public string Make { get { return _make.Text; } set { _make.Text = value; } }
    }
}
