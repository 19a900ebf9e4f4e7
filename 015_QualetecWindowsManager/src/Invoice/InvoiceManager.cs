/*
 * Connects invoice commands to their forms and presenters on top of AutoManager. CreateFormBuilder
 * picks a cash-sale or a standard invoice builder from the command's info. The presenter factories
 * then pair the built form, cast to an invoice view interface, with the info cast to
 * InvoiceCommandInfo. Each one-argument overload forwards a null info to its two-argument partner.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Invoice;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Invoice;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Manager.Invoice
{
    public class InvoiceManager : AutoManager, IInvoiceManager
    {
        public InvoiceManager()
            : base(new InvoiceFormHolder())
        { 
        }


        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            // The as-cast yields null when the command carries another info type or none, and that
            // case falls through to the standard builder below.
            var commandInfo = (command.CommandInfo as InvoiceCommandInfo);

            if (commandInfo != null && commandInfo.IsCashSalesInvoice)
            {
                return new CashInvoiceFormBuilder(formInfo);
            }
            return new InvoiceFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            // Passing null means the presenter receives no InvoiceCommandInfo, since the as-cast
            // of null stays null.
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            return new AddInvoicePresenter(command.FormBuilder.Form as IInvoiceView, commandInfo as InvoiceCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditInvoicePresenter(command.FormBuilder.Form as IInvoiceView, commandInfo as InvoiceCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // Search expects IManageInvoiceView rather than IInvoiceView, so the built form must
            // implement that interface or the presenter receives a null view.
            return new ManageInvoicePresenter(command.FormBuilder.Form as IManageInvoiceView, commandInfo as InvoiceCommandInfo);
        }
        
    }
}
