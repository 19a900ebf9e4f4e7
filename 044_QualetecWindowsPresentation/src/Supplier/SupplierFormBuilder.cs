/*
 * Builder of the supplier screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Supplier.Forms;

namespace Qualetec.Windows.Presentation.Supplier
{
    /// <summary>
    /// Chooses between the supplier find screen and the add/edit form by reading FormInformation.
    /// It stores the chosen form in Form and returns it.
    /// </summary>
    public class SupplierFormBuilder : AutoFormBuilder
    {
        public SupplierFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // Either value alone decides. FormMode Search with any FormType gives
            // FindSupplierForm, and SupplierForm is built only when neither value is Search or
            // Select.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindSupplierForm();
            else
                Form = new SupplierForm();
            return Form;
        }
    }
}
