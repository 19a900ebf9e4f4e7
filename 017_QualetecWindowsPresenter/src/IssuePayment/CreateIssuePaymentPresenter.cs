/*
 * Builds and submits a new payment for one client or supplier, tied to an invoice. Preparation
 * picks the entity type from the transaction type. InitializeData then creates a fresh Payment,
 * copies defaults from the command info, and sets the date and the payment method. At save,
 * ProcessDataTobeSaved copies the view's fields into Payment, Execute sends it with the invoice id
 * to the receivable or payable service, and OnSaved announces the new record.
 */
using System;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Observer;


namespace Qualetec.Windows.Presenter.IssuePayment
{
    public class CreateIssuePaymentPresenter : IssuePaymentPresenter
    {

        #region field

        /// <summary>
        /// Invoice the payment is credited against. It comes from the command info's TransactionId
        /// and is sent as CreditInvoiceId, and it is left at its default when there is no command
        /// info.
        /// </summary>
        private Guid currentInvoiceId;

        #endregion

        #region event

        public override event ExecuteItemHandler Executed;


        #endregion
        #region constructor

        public CreateIssuePaymentPresenter(Command command, PaymentCommandInfo commandInfo)
            : base(command, commandInfo)
        {

        }

        #endregion
        #region method

        public override void PreparePresenter()
        {
            View.AllowCommit = true;
            // Set before the base preparation so the control already knows whether to list clients
            // or suppliers; receivable means client, and any other transaction type means
            // supplier.
            View.PaymentControl.EntityType = CommandInfo.TransactionType == TransactionType.Invoice ? TordeMex.EntityType.Customer : TordeMex.EntityType.Supplier;

            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            Payment = Payment.CreateNew();
            Payment.PaymentDate = DateTime.Now;

            
            // Must run after the new Payment exists, since it writes onto it; the amount, entity
            // and memo set here are replaced by the view's values at save time.
            PrepareDefaultCommandInfo();
            InitializePaymentHeader();

            base.InitializeData();

            // Set after the base initialization so that this fixed method id is the one in place
            // when the form opens.
            View.PaymentControl.PaymentMethodId = 1;

            View.PaymentControl.InitialFocus();
        }

        protected override bool Execute()
        {
            IssuePaymentResponse response = null;

            if (CommandInfo.TransactionType == TransactionType.Invoice)
            {
                response = Agent.AccountReceivableService.IssuePayment(new IssuePaymentRequest() { Payment = Payment, CreditInvoiceId = currentInvoiceId });
            }
            else
            {
                response = Agent.AccountPayableService.IssuePayment(new IssuePaymentRequest() { Payment = Payment, CreditInvoiceId = currentInvoiceId });
            }

            // A failed call shows the service's message and returns false, so the save is reported
            // as not done.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to issue payment");
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            NotifyChanged(RecordState.Added);

            if (Executed != null)
            {
                Executed(Payment.Id);
            }
        }

        protected override void ProcessDataTobeSaved()
        {
            Payment.Amount = View.PaymentControl.Amount;
            Payment.EntityId = View.PaymentControl.EntityId;
            Payment.Memo = View.PaymentControl.Memo;
            Payment.PaymentDate = View.PaymentControl.PaymentDate;
            Payment.PaymentMethodId = View.PaymentControl.PaymentMethodId;
            Payment.PaymentNumber = "<<Generated>>";
            Payment.PaymentStatus = (int)TordeMex.PaymentStatus.Pending;
            Payment.PaymentType = (int)GetPaymentType();
            Payment.Reference = View.PaymentControl.Reference;
        }

        private TordeMex.PaymentType GetPaymentType()
        {
            if (CommandInfo.TransactionType == TransactionType.Invoice)
            {
                return TordeMex.PaymentType.Received;
            }

            return TordeMex.PaymentType.Sent;
        }

        private void PrepareDefaultCommandInfo()
        {
            if (CommandInfo != null)
            {
                Payment.EntityId = CommandInfo.EntityId;
                Payment.Amount = CommandInfo.Amount;
                Payment.Memo = CommandInfo.Memo;
                currentInvoiceId = CommandInfo.TransactionId;
            }
        }

        #endregion
    }
}
