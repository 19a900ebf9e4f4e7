/*
 * Binds the email template screen to AutoManager with an EmailTemplateFormHolder and an
 * EmailTemplateFormBuilder. Search commands open ManageEmailTemplatePresenter.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Email;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Email;
using Qualetec.Windows.Commands;

namespace Qualetec.Windows.Manager.Email
{
    public class EmailTemplateManager : AutoManager, IEmailTemplateManager
    {
        public EmailTemplateManager()
            : base(new EmailTemplateFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new EmailTemplateFormBuilder(formInfo);
        }
        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // The presenter takes the whole command and the uncast info, not a view from the built
            // form, so a null info reaches it unchanged.
            return new ManageEmailTemplatePresenter(command,  commandInfo);
        }
    }
}
