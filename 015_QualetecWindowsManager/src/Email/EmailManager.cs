/*
 * Binds the email screen to AutoManager with an EmailFormHolder and an EmailFormBuilder. It also
 * adds CreateEmailPresenter, a public factory that is not one of the AutoManager overrides.
 */
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presenter.Email;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Presentation.Email;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Email;
using Qualetec.Windows.Commands;

namespace Qualetec.Windows.Manager.Email
{
    public class EmailManager : AutoManager, IEmailManager
    {
        public EmailManager()
            : base(new EmailFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new EmailFormBuilder(formInfo);
        }


        /// <summary>
        /// This method is declared here rather than overridden. The form is cast to IEmailView,
        /// giving null if it does not match, and the info is passed uncast.
        /// </summary>
        public IPresenter CreateEmailPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EmailPresenter(command.FormBuilder.Form as IEmailView, commandInfo);
        }
    }
}
