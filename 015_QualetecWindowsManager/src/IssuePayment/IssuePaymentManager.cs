/*
 * Builds the issue payment form and its add presenter on top of AutoManager. Only the add path is
 * overridden; edit and search are inherited from the base class.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.IssuePayment;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.IssuePayment;

namespace Qualetec.Windows.Manager.IssuePayment
{
    public class IssuePaymentManager : AutoManager, IIssuePaymentManager
    {
        public IssuePaymentManager()
            : base(new IssuePaymentFormHolder())
        { 
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new IssuePaymentFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // Unlike most managers here, the presenter takes the whole command rather than its
            // built form. The info is cast to PaymentCommandInfo, so any other info type arrives
            // as null.
            return new CreateIssuePaymentPresenter(command, commandInfo as PaymentCommandInfo);
        }
    }
}
