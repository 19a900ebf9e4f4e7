/*
 * Builder of the report template screens: the manage form when searching, else the
 * add/edit form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Report.Forms;

namespace Qualetec.Windows.Presentation.Report
{
    /// <summary>
    /// Chooses which report template form a request opens, deciding from the form type and mode in
    /// FormInformation.
    /// </summary>
    public class ReportTemplateFormBuilder : AutoFormBuilder
    {
        public ReportTemplateFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // Search or Select, in either the type or the mode, gives the manager form; every
            // other combination gives the single-template form.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new ManagerReportTemplateForm();
            else
                Form = new ReportTemplateForm();
            return Form;
        }
    }
}
