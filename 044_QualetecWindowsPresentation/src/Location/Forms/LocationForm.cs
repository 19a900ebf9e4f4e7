/*
 * Add/edit location.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Location.Controls;
using Qualetec.Windows.View.Location;

namespace Qualetec.Windows.Presentation.Location.Forms
{
    /// <summary>
    /// The attribute gives the title and the builder type that creates this form.
    /// </summary>
    [AutoFormSettings(Title = "Location", FormBuilder = typeof(LocationFormBuilder))]
    public class LocationForm : ModeForm, ILocationView
    {
        private readonly LocationControl _location;

        public LocationForm()
        {
            // Part adds the location control under the "Location" caption and returns it.
            _location = Part("Location", new LocationControl());
        }

        /// <summary>
        /// The presenter reaches the field only through this interface.
        /// </summary>
        public ILocationControl Location { get { return _location; } }
    }
}
