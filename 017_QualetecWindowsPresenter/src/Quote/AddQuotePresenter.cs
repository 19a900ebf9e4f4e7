/*
 * Runs the screen for creating a new quote. PreparePresenter sets its flags before the shared
 * preparation runs. InitializeData copies the customer, vehicle and edit rights from the command
 * info into the control, and the customer-changed handler fills in the quote-to party. On save the
 * quote is swapped for `Quote.CreateNew()` and sent through `AddQuote`. A successful save raises
 * `Executed` with the new id and then broadcasts the record as New.
 */
using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View;
using Qualetec.Windows.View.Quote;

namespace Qualetec.Windows.Presenter.Quote
{
    using Quote = Qualetec.DorlaBex.Service.Common.DTO.Quote;
    public class AddQuotePresenter : QuotePresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddQuotePresenter(IQuoteView view, QuoteCommandInfo commandInfo)
            : base(view, commandInfo)
        {

        }

        public override void PreparePresenter()
        {
            // These flags are set before `base.PreparePresenter()` so the shared setup already
            // sees them. A quote that is not yet saved cannot be accepted or rejected.
            IncludeInActiveCustomer = false;
            View.AllowAccept = false;
            View.AllowReject = false;
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            try
            {
                // Begin and end are paired through try/finally, so binding is closed even if
                // initialization throws. Command values go in first, then base initialization
                // runs, and focus is set last.
                View.BeginDataBinding();

                InitializeControl();

                base.InitializeData();

                View.QuoteControl.InitialFocus();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override void AddEventHandlers()
        {
            // Add and remove mirror each other on the same cast control, so every attach has a
            // matching detach in Dispose.
            base.AddEventHandlers();

            ((ISalesTransactionControl)View.QuoteControl).SalesCustomerChanged += AddQuotePresenter_SalesCustomerChanged;
        }

        protected override void RemoveEventHandlers()
        {
            base.RemoveEventHandlers();

            ((ISalesTransactionControl)View.QuoteControl).SalesCustomerChanged -= AddQuotePresenter_SalesCustomerChanged;
        }

        /// <summary>
        /// Each command value is applied only when present. A null value leaves the control's
        /// default in place. A customer id sets the customer, the quote-to and the default quote-to
        /// to the same id before `OnCustomerChanged` runs.
        /// </summary>
        private void InitializeControl()
        {
            if (CommandInfo == null)
            {
                return;
            }

            if (CommandInfo.CustomerId != null)
            {
                // Because of the null check above, the `?? Guid.Empty` branch is never taken here.
                View.QuoteControl.CustomerId = CommandInfo.CustomerId ?? Guid.Empty;
                View.QuoteControl.QuoteTo = CommandInfo.CustomerId.Value;
                View.QuoteControl.DefaultQuoteTo = CommandInfo.CustomerId.Value;

                OnCustomerChanged(CommandInfo.CustomerId.Value);
            }

            if (CommandInfo.VehicleId != null)
            {
                View.QuoteControl.VehicleId = CommandInfo.VehicleId ?? Guid.Empty;
            }

            if (CommandInfo.AllowEditCustomer != null)
            {
                View.QuoteControl.AllowEditCustomer = CommandInfo.AllowEditCustomer.GetValueOrDefault();
            }
        }

        /// <summary>
        /// The quote-to is filled only when a customer is chosen and the quote-to is still empty.
        /// For example, picking customer X with an empty quote-to sets both quote-to fields to X.
        /// Picking customer Y afterwards leaves them at X and skips `OnCustomerChanged`.
        /// </summary>
        private void AddQuotePresenter_SalesCustomerChanged(object sender, EventArgs e)
        {
            if (View.QuoteControl.CustomerId != Guid.Empty &&
                View.QuoteControl.QuoteTo == Guid.Empty)
            {
                OnCustomerChanged(View.QuoteControl.CustomerId);

                View.QuoteControl.DefaultQuoteTo = View.QuoteControl.CustomerId;
                View.QuoteControl.QuoteTo = View.QuoteControl.CustomerId;
            }
        }

        protected override void ProcessDataTobeSaved()
        {
            // The new instance replaces `Quote` before base processing, so the base step and the
            // later `AddQuote` call both work on it.
            Quote = Quote.CreateNew();

            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            // On failure the service message is shown as a warning. The returned flag reports
            // whether the save succeeded.
            var agentResponse = Agent.AccountReceivableService.AddQuote(new AddQuoteRequest {Quote = Quote});
            if (!agentResponse.Success)
            {
                ApplicationManager.MessageShowWarning(agentResponse.Message, "Unable to save quote");
            }

            return agentResponse.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                // Subscribers receive the id of the saved quote before the New change is
                // broadcast.
                Executed(Quote.Id);
            }

            NotifyChanged(Observer.RecordState.New);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Quote";
        }

        /// <summary>
        /// Handlers are detached only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
            }
            
            base.Dispose(disposing);
        }
    }
}
