/*
 * Builder of the vehicle screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Vehicle.Forms;

namespace Qualetec.Windows.Presentation.Vehicle
{
    public class VehicleFormBuilder : AutoFormBuilder
    {
        public VehicleFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindVehicleForm();
            else
                Form = new VehicleForm();
            return Form;
        }
    }
}
