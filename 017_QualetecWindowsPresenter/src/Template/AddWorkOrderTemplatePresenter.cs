/*
 * Creates a new work order template. Each save starts from a fresh work order object, runs the
 * base processing on it and sends it to the accounts-receivable service as an add request. A
 * failure shows a warning; a success keeps the returned template, whose Id OnSaved passes to
 * Executed before the Added notice.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Presenter.Template
{
    public class AddWorkOrderTemplatePresenter : WorkOrderTemplatePresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddWorkOrderTemplatePresenter(Command command, CommandTemplateInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        protected override void ProcessDataTobeSaved()
        {
            WorkOrderTemplate = DorlaBex.Service.Common.DTO.WorkOrderTemplate.CreateNew();

            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            var result = ((IWorkOrderService)Agent.AccountReceivableService).AddWorkOrderTemplate(new AddWorkOrderTemplateRequest
            {
                WorkOrderTemplate = WorkOrderTemplate,
            });

            if (!result.Success)
            {
                ApplicationManager.MessageShowWarning(result.Message, "Qualetec workshop");
            }
            else
            {
                WorkOrderTemplate = result.WorkOrderTemplate;
            }

            return result.Success;
        }

        protected override void OnSaved()
        {
            // The null check keeps OnSaved from throwing when no handler is attached to Executed.
            if (Executed != null)
            {
                Executed(WorkOrderTemplate.Id);
            }

            NotifyChanged(Observer.RecordState.Added);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Work Order Template";
        }
    }
}
