/*
 * Builder of the template screens: the manage form when searching, else the template form (with a
 * number for quote and work order templates, TemplateType 1 and 2).
 */
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Template.Forms;

namespace Qualetec.Windows.Presentation.Template
{
    public class TemplateFormBuilder : AutoFormBuilder
    {
        private readonly Command _command;

        public TemplateFormBuilder(IFormInformation formInfo, Command command) : base(formInfo)
        {
            _command = command;
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            if (info.FormType == FormType.Search || info.FormMode == FormMode.Search)
            {
                Form = new ManageTemplateForm();
            }
            else
            {
                var templateInfo = _command == null ? null : _command.CommandInfo as CommandTemplateInfo;
                Form = new TemplateForm(templateInfo != null && (templateInfo.TemplateType == 1 || templateInfo.TemplateType == 2));
            }
            return Form;
        }
    }
}
