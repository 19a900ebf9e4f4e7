/*
 * Creates a new invoice template. A save builds a fresh template object, runs the base processing
 * on it, then Execute sends it to the accounts-receivable service as an add request. OnSaved
 * raises Executed with the template's Id and announces the record as Added.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Presenter.Template
{
    public class AddInvoiceTemplatePresenter : InvoiceTemplatePresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddInvoiceTemplatePresenter(Command command, CommandTemplateInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        protected override void ProcessDataTobeSaved()
        {
            // Replaced before the base call, so the base processing works on a new object rather
            // than on whatever was held before.
            InvoiceTemplate = DorlaBex.Service.Common.DTO.InvoiceTemplate.CreateNew();

            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            var result = ((IInvoiceService)Agent.AccountReceivableService).AddInvoiceTemplate(new AddInvoiceTemplateRequest
            {
                InvoiceTemplate = InvoiceTemplate,
            });

            // A failed add only warns the user with the service's message. The local template is
            // left as it was and false is returned.
            if (!result.Success)
            {
                ApplicationManager.MessageShowWarning(result.Message, "Qualetec workshop");
            }
            else
            {
                InvoiceTemplate = result.InvoiceTemplate;
            }

            return result.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(InvoiceTemplate.Id);
            }

            NotifyChanged(Observer.RecordState.Added);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Invoice Template";
        }
    }
}
