/*
 * Builder of the work order screens: the manage form when searching, the status board as
 * the general screen, else the add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.WorkOrder.Forms;

namespace Qualetec.Windows.Presentation.WorkOrder
{
    public class WorkOrderFormBuilder : AutoFormBuilder
    {
        public WorkOrderFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new ManageWorkOrderForm();
            else if (info.FormType == FormType.General)
                Form = new WorkOrderStatusForm();
            else
                Form = new WorkOrderForm();
            return Form;
        }
    }
}
