/*
 * Builder of the category screens: the find form when searching or picking, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Category.Forms;

namespace Qualetec.Windows.Presentation.Category
{
    /// <summary>
    /// Chooses between the two category screens from the form information the builder was created
    /// with.
    /// </summary>
    public class CategoryFormBuilder : AutoFormBuilder
    {
        public CategoryFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // Either the form type or the mode being Search or Select is enough to give the find
            // form, so a picker opened in select mode lists categories. Every other case, such as
            // add or edit, gets CategoryForm.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindCategoryForm();
            else
                Form = new CategoryForm();
            // The new form is kept in the builder's Form property as well as returned.
            return Form;
        }
    }
}
