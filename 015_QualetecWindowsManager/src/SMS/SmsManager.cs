/*
 * Serves the SMS screens. The constructor registers an SmsFormHolder and CreateFormBuilder always
 * returns an SmsFormBuilder. Two extra factories create an SmsPresenter from a typed
 * SmsCommandInfo and a FindSmsSentPresenter from the command alone.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter.SMS;
using CommonCommandInfos = Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.SMS
{
    public class SmsManager: AutoManager, Contracts.ISmsManager
    {
        public SmsManager() : base(new SmsFormHolder())
        {
        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new Qualetec.Windows.Presentation.SMS.SmsFormBuilder(formInfo);
        }

        public Presenter.IPresenter CreateSmsPresenter(Command command, CommonCommandInfos.SmsCommandInfo commandInfo)
        {
            return new Presenter.SMS.SmsPresenter(command, commandInfo);
        }

        public Presenter.IPresenter CreateSmsSentPresenter(Command command)
        {
            return new FindSmsSentPresenter(command);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // Search is routed to CreateSmsSentPresenter and the command info is dropped, so the
            // search presenter never receives it.
            return CreateSmsSentPresenter(command);
        }

    }
}
