/*
 * Connects the supplier invoice screens to the shared manager base. The constructor hands a new
 * SupplierInvoiceHolder to the base, CreateFormBuilder always returns a
 * SupplierInvoiceFormBuilder, and the add, edit and search overrides each build a presenter from
 * the form on command.FormBuilder plus the command info. Add and edit cast the form to
 * ISupplierInvoiceView and search casts it to IFindSupplierInvoiceView. The info is cast to
 * SupplierInvoiceCommandInfo, and a mismatched or null value reaches the presenter as null.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using CommonCommandInfos = Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.SupplierInvoice
{
    public class SupplierInvoiceManager : AutoManager, Contracts.ISupplierInvoiceManager
    {
        /// <summary>
        /// Construct the form holder
        /// </summary>
        public SupplierInvoiceManager() : base(new SupplierInvoiceHolder())
        {
        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new Presentation.SupplierInvoice.SupplierInvoiceFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command)
        {
            // Passes null as the command info, so the add presenter is created with no
            // SupplierInvoiceCommandInfo.
            return CreateAddPresenter(command, null);
        }

        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new Presenter.SupplierInvoice.AddSupplierInvoicePresenter(command.FormBuilder.Form as View.SupplierInvoice.ISupplierInvoiceView, commandInfo as CommonCommandInfos.SupplierInvoiceCommandInfo);
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new Presenter.SupplierInvoice.EditSupplierInvoicePresenter(command.FormBuilder.Form as View.SupplierInvoice.ISupplierInvoiceView, commandInfo as CommonCommandInfos.SupplierInvoiceCommandInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // command.FormBuilder must already be set, because its Form is read without a null
            // check.
            return new Presenter.SupplierInvoice.ManagerSupplierInvoicePresenter(command.FormBuilder.Form as View.SupplierInvoice.IFindSupplierInvoiceView, commandInfo as CommonCommandInfos.SupplierInvoiceCommandInfo);
        }
    }
}
