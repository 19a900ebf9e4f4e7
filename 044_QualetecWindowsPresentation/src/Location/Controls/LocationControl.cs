/*
 * The name of a stock location.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Location;

namespace Qualetec.Windows.Presentation.Location.Controls
{
    /// <summary>
    /// Holds one captioned text field, which the presenter reads and writes through
    /// ILocationControl.
    /// </summary>
    public class LocationControl : FieldControl, ILocationControl
    {
        private readonly TextBox _name;

        public LocationControl()
        {
            _name = TextField("Location");
        }

        /// <summary>
        /// Passes the text straight through, so an empty box reads as an empty string.
        /// </summary>
        public string LocationName { get { return _name.Text; } set { _name.Text = value; } }
    }
}
