/*
 * Provides the SMS contact screen. The constructor registers an SmsContactFormHolder and
 * CreateFormBuilder always returns an SmsContactFormBuilder. Only edit presenter creation is
 * overridden: it produces an SmsContactPresenter from the command and its info, and the
 * one-argument overload supplies null info.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Manager.SMS
{
    public class SmsContactManager : AutoManager, Contracts.ISmsContactManager
    {
        public SmsContactManager() : base(new SmsContactFormHolder())
        {
        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new Qualetec.Windows.Presentation.SMS.SmsContactFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new Presenter.SMS.SmsContactPresenter(command, commandInfo);
        }
    }
}
