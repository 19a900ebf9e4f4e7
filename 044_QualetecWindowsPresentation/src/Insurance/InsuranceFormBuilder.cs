/*
 * Builder of the insurance company screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Insurance.Forms;

namespace Qualetec.Windows.Presentation.Insurance
{
    public class InsuranceFormBuilder : AutoFormBuilder
    {
        public InsuranceFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindInsuranceCompanyForm();
            else
                Form = new InsuranceCompanyForm();
            return Form;
        }
    }
}
