/*
 * Builder of the add/edit stock location form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Location.Forms;

namespace Qualetec.Windows.Presentation.Location
{
    /// <summary>
    /// The shared AutoFormBuilder base class calls CreateForm when it needs the form.
    /// </summary>
    public class LocationFormBuilder : AutoFormBuilder
    {
        public LocationFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            // Keeps the new form in the inherited Form property and returns that same instance.
            Form = new LocationForm();
            return Form;
        }
    }
}
