/*
 * Supplies the statement form builder and a statement search presenter through AutoManager. Add
 * and edit presenters are not overridden here, so the inherited ones apply.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Invoice;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.Invoice;
using Qualetec.Windows.View.Invoice;

namespace Qualetec.Windows.Manager.Invoice
{
    public class InvoiceStatementManager : AutoManager, IInvoiceStatementManager
    {
        public InvoiceStatementManager()
            : base(new InvoiceStatementFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new InvoiceStatmentFormBuilder(formInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // The command info is not passed on; the presenter is built from the form cast to
            // IInvoiceStatementView alone, which is null if the form is another type.
            return new SearchInvoiceStatementPresenter(command.FormBuilder.Form as IInvoiceStatementView);
        }
    }
}
