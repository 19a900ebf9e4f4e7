/*
 * Builder of the add/edit vehicle model form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Vehicle.Forms;

namespace Qualetec.Windows.Presentation.Vehicle
{
    public class ModelFormBuilder : AutoFormBuilder
    {
        public ModelFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// The new form is stored in Form and also returned, so the property and the returned value
        /// are the same instance.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            Form = new ModelForm();
            return Form;
        }
    }
}
