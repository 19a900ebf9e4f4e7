/*
 * Exposes the Aged Payables form, named by SupplierInvoiceStatmentHolder, through AutoManager as a
 * search-only manager. CreateFormBuilder returns the statement builder, and the one presenter
 * override wraps the built form as an ISupplierInvoiceStatementView.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.SupplierInvoice;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.SupplierInvoice;
using Qualetec.Windows.View.SupplierInvoice;
using Qualetec.Windows.View.Supplier;
using Qualetec.Windows.Common.CommandInfos;
using TordeMex;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Manager.SupplierInvoice
{
    public class SupplierInvoiceStatementManager:AutoManager,ISupplierInvoiceStatementManager
    {
        public SupplierInvoiceStatementManager() : 
            base(new SupplierInvoiceStatmentHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new SupplierInvoiceStatmentFormBuilder(formInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // The command info is unused, and a form that is not an ISupplierInvoiceStatementView
            // reaches the presenter as null.
            return new SearchSupplierInvoiceStatementPresenter(command.FormBuilder.Form as ISupplierInvoiceStatementView);
        }

    }
}
