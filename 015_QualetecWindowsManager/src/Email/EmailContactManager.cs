/*
 * Binds the email contacts screen to AutoManager with an EmailContactFormHolder and an
 * EmailContactFormBuilder. Only the edit presenter factories are overridden, and both end in
 * EmailContactPresenter.
 */
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Email;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Presentation.Email;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Commands;

namespace Qualetec.Windows.Manager.Email
{
    public class EmailContactManager : AutoManager, IEmailContactManager
    {
        public EmailContactManager()
            : base(new EmailContactFormHolder())
        {

        }
        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new EmailContactFormBuilder(formInfo);
        }


        public override IPresenter CreateEditPresenter(Command command)
        {
            // Forwards with a null info, which the two-argument overload passes on as is.
            return CreateEditPresenter(command, null);
        }
        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            // Both the command and the info go to the presenter uncast, so no type check happens
            // here.
            return new EmailContactPresenter(command, commandInfo );
        }
    }
}
