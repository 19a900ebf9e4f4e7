/*
 * Creates a new quote template in the same way as the invoice version. A fresh quote object goes
 * through the base processing, Execute posts it to the accounts-receivable service as an add
 * request, and OnSaved reports the Id through Executed before announcing an Added record.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Presenter.Template
{
    public class AddQuoteTemplatePresenter : QuoteTemplatePresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddQuoteTemplatePresenter(Command command, ICommandInfo commandInfo)
            : base(command, commandInfo)
        {
        }

        protected override void ProcessDataTobeSaved()
        {
            QuoteTemplate = DorlaBex.Service.Common.DTO.QuoteTemplate.CreateNew();

            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            var result = ((IQuoteService)Agent.AccountReceivableService).AddQuoteTemplate(new AddQuoteTemplateRequest
            {
                QuoteTemplate = QuoteTemplate,
            });

            if (!result.Success)
            {
                ApplicationManager.MessageShowWarning(result.Message, "Qualetec workshop");
            }
            else
            {
                // On success the service's returned copy replaces the local one, so the Id that
                // OnSaved reports is the one the service gave back.
                QuoteTemplate = result.QuoteTemplate;
            }

            return result.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(QuoteTemplate.Id);
            }

            NotifyChanged(Observer.RecordState.Added);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Quote Template";
        }
    }
}
