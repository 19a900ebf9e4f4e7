/*
 * Builder of the SMS template screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.SMS.Forms;

namespace Qualetec.Windows.Presentation.SMS
{
    public class SmsTemplateFormBuilder : AutoFormBuilder
    {
        public SmsTemplateFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new ManageSmsForm();
            else
                Form = new SmsTemplateForm();
            return Form;
        }
    }
}
