/*
 * Binds the SMS template screens to the shared manager base. The constructor registers an
 * SmsTemplateFormHolder, CreateFormBuilder always returns an SmsTemplateFormBuilder, and the
 * search, add and edit overrides build presenters from the whole command and the untyped command
 * info. No casts happen here, so any info, including null from the one-argument overloads, is
 * passed on unchanged.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter.SMS;

namespace Qualetec.Windows.Manager.SMS
{
    public class SMSTemplateManager : AutoManager, Contracts.ISMSTemplateManager
    {
        public SMSTemplateManager() : base(new SmsTemplateFormHolder())
        {
        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new Qualetec.Windows.Presentation.SMS.SmsTemplateFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new ManageSmsTemplatePresenter(command, commandInfo);
        }

        public override Presenter.IPresenter CreateAddPresenter(Command command)
        {
            // Forwards null as the command info to the two-argument overload.
            return CreateAddPresenter(command, null);
        }

        public override Presenter.IPresenter CreateAddPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new AddSmsTemplatePresenter(command, commandInfo);
        }

        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new EditSmsTemplatePresenter(command, commandInfo);
        }
    }
}
