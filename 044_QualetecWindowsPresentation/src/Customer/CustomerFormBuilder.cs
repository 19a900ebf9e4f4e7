/*
 * Builder of the customer screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Customer.Forms;

namespace Qualetec.Windows.Presentation.Customer
{
    /// <summary>
    /// Chooses between the find form and the add/edit form, using the form type and form mode in
    /// FormInformation.
    /// </summary>
    public class CustomerFormBuilder : AutoFormBuilder
    {
        public CustomerFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        /// <summary>
        /// Stores the new form in Form as well as returning it, so the property and the return
        /// value are the same instance.
        /// </summary>
        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // A Search or Select in either the type or the mode is enough. For example, FormType
            // Search with FormMode Edit still gets FindCustomerForm; the add/edit form is built
            // only when neither value is Search or Select.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindCustomerForm();
            else
                Form = new CustomerForm();
            return Form;
        }
    }
}
