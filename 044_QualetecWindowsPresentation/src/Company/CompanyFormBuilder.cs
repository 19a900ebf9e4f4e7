/*
 * Builder of the company information form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Company.Forms;

namespace Qualetec.Windows.Presentation.Company
{
    /// <summary>
    /// Ignores form type and mode: every request gets CompanyForm, unlike the category builder.
    /// </summary>
    public class CompanyFormBuilder : AutoFormBuilder
    {
        public CompanyFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            // The form is kept in the builder's Form property as well as returned.
            Form = new CompanyForm();
            return Form;
        }
    }
}
