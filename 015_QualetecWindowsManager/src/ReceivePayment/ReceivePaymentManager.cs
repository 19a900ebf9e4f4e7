/*
 * Connects the Received Payment form to AutoManager. The holder fixes the form's identity and
 * CreateFormBuilder supplies the builder. Each presenter factory reads the form from
 * command.FormBuilder, so the command must already carry its builder when a presenter is created.
 * Add and edit share IReceivePaymentView but get different presenters, while search expects the
 * separate IReceivedPaymentView.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.ReceivePayment;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.ReceivePayment;
using Qualetec.Windows.View.ReceivePayment;

using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.ReceivePayment
{
    public class ReceivePaymentManager : AutoManager, IReceivePaymentManager
    {
        public ReceivePaymentManager()
            : base(new ReceivePaymentFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new ReceivePaymentFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            // The one-argument overloads forward null, which the as cast passes on as a null
            // PaymentCommandInfo.
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            return new AddReceivePaymentPresenter(command.FormBuilder.Form as IReceivePaymentView,
                commandInfo as PaymentCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditPaymentPresenter(command.FormBuilder.Form as IReceivePaymentView,
                commandInfo as PaymentCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // If the built form does not implement IReceivedPaymentView, the cast hands the
            // presenter a null view.
            return new ReceivedPaymentPresenter(command.FormBuilder.Form as IReceivedPaymentView,
                commandInfo as PaymentCommandInfo);
        }
    }
}
