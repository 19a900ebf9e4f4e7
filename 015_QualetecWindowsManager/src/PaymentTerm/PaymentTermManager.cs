/*
 * Provides the payment term form builder and the add, edit and search presenters over AutoManager.
 * All three presenters get the built form cast to a payment term view and the info cast to
 * PaymentTermCommandInfo. The edit presenter also receives the command's key, which the others do
 * not.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.PaymentTerm;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.PaymentTerm;
using Qualetec.Windows.View.PaymentTerm;

namespace Qualetec.Windows.Manager.PaymentTerm
{
    public class PaymentTermManager : AutoManager, IPaymentTermManager
    {
        public PaymentTermManager()
            : base(new PaymentTermFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new PaymentTermFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            // This forwards a null info, which reaches the presenter as null.
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            return new AddPaymentTermPresenter(command.FormBuilder.Form as IPaymentTermView, commandInfo as PaymentTermCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            // Only the edit presenter takes command.Key, passed as its first argument ahead of the
            // view and the info.
            return new EditPaymentTermPresenter(command.Key, command.FormBuilder.Form as IPaymentTermView, commandInfo as PaymentTermCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // Search uses IFindPaymentTermView rather than IPaymentTermView, so the built form
            // must implement that interface for the presenter to get a non-null view.
            return new FindPaymentTermPresenter(command.FormBuilder.Form as IFindPaymentTermView, commandInfo as PaymentTermCommandInfo);
        }
    }
}
