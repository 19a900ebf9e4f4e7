/*
 * Builder of the role screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Role.Forms;

namespace Qualetec.Windows.Presentation.Role
{
    public class RoleFormBuilder : AutoFormBuilder
    {
        public RoleFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindRoleForm();
            else
                Form = new RoleForm();
            return Form;
        }
    }
}
