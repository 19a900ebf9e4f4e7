/*
 * Builder of the user screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.User.Forms;

namespace Qualetec.Windows.Presentation.User
{
    public class UserFormBuilder : AutoFormBuilder
    {
        public UserFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindUserForm();
            else
                Form = new UserForm();
            return Form;
        }
    }
}
