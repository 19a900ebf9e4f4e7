/*
 * Connects supplier payment commands to their form builder and to add, edit and search presenters
 * over AutoManager. Each presenter receives the built form cast to a supplier payment view
 * interface and the info cast to PaymentCommandInfo, the same info type the issue payment manager
 * uses. The one-argument add and edit overloads forward a null info.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.PaySupplierInvoice;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.SupplierPayment;
using Qualetec.Windows.View.SupplierPayment;

namespace Qualetec.Windows.Manager.PaySupplierInvoice
{
    public class PaySupplierInvoiceManager : AutoManager, IPaySupplierInvoiceManager
    {
        public PaySupplierInvoiceManager()
            : base(new PaySupplierInvoiceFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new PaySupplierInvoiceFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // Add and edit share ISupplierPaymentView, while search expects
            // IFindSupplierPaymentView. The built form must therefore implement whichever
            // interface the command path needs, or the presenter receives null.
            return new AddSupplierPaymentPresenter(command.FormBuilder.Form as ISupplierPaymentView, commandInfo as PaymentCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditSupplierPaymentPresenter(command.FormBuilder.Form as ISupplierPaymentView, commandInfo as PaymentCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // The search presenter also takes PaymentCommandInfo, so the same info type serves all
            // three paths.
            return new ManageSupplierPaymentPresenter(command.FormBuilder.Form as IFindSupplierPaymentView, commandInfo as PaymentCommandInfo);
        }
    }
}
