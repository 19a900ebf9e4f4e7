/*
 * Runs the form for issuing or receiving a payment. When data is initialized, it sets the title
 * and captions from the transaction type, loads the other party's outstanding balance from the
 * receivable or payable service, and then runs the base initialization. Subclasses must assign the
 * shared Payment property before InitializeData runs, because the balance lookup reads its
 * EntityId. Changes to the payment are sent out as a record-changed event through ObserverHelper.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.IssuePayment;
using System;
using Qualetec.DorlaBex.Proxy;

namespace Qualetec.Windows.Presenter.IssuePayment
{
    public abstract class IssuePaymentPresenter : ModePresenter<IIssuePaymentView>
    {
        private Command _command;
        private PaymentCommandInfo _commandInfo;

        /// <summary>
        /// The form is cast with as, so a form that does not implement IIssuePaymentView reaches
        /// the base constructor as null.
        /// </summary>
        protected IssuePaymentPresenter(Command command, PaymentCommandInfo commandInfo)
            : base(command.FormBuilder.Form as IIssuePaymentView)
        {
            _command = command;
            _commandInfo = commandInfo;
        }

        protected PaymentCommandInfo CommandInfo
        {
            get { return _commandInfo; }
        }

        /// <summary>
        /// Stays null until a subclass assigns it, and the balance lookup in InitializeData
        /// dereferences it.
        /// </summary>
        protected Payment Payment { get; set; }

        protected override void InitializeData()
        {
            // The title comes first, then the balance, then the base step; the balance step makes
            // a service call keyed on Payment.EntityId.
            SetTitle();
            InitializePayeeBalance();
            base.InitializeData();
        }

        protected override void SetTitle()
        {
            // Any transaction type other than Invoice is treated as receiving, and the captions
            // are relabeled for a supplier.
            if (CommandInfo.TransactionType == TransactionType.Invoice)
            {
                View.Title = "Issue Payment";
            }
            else
            {
                View.Title = "Receive Payment";
                View.PaymentControl.EntityBalanceCaption = "Supplier Balance";
                View.PaymentControl.PayeePayerCaption = "From";
            }
        }

        /// <summary>
        /// Virtual hook that nothing in this class calls; it binds the current Payment to the
        /// payment control.
        /// </summary>
        protected virtual void InitializePaymentHeader()
        {

            Payment.DataBind(View.PaymentControl);
        }

        private void InitializePayeeBalance()
        {
            if (CommandInfo.TransactionType == TransactionType.Invoice)
            {
                InitializeCustomerBalance();
            }
            else
            {
                InitializeSupplierBalance();
            }

        }

        private void InitializeCustomerBalance()
        {
            var financeSummaryResponse = Agent.AccountReceivableService.FindFinanceSummary(
                new FindFinanceSummaryRequest()
                {
                    EntityId = this.Payment.EntityId
                });

            // The shown balance is the sum of the five due levels, for example 100 + 50 + 0 + 0 +
            // 25 gives 175; the supplier path below uses the same sum.
            View.PaymentControl.EntityBalance = financeSummaryResponse.FinanceSummary.BalanceDueLevel1 +
                                                financeSummaryResponse.FinanceSummary.BalanceDueLevel2 +
                                                financeSummaryResponse.FinanceSummary.BalanceDueLevel3 +
                                                financeSummaryResponse.FinanceSummary.BalanceDueLevel4 +
                                                financeSummaryResponse.FinanceSummary.BalanceDueLevel5;
        }

        private void InitializeSupplierBalance()
        {
            var financeSummaryResponse = Agent.AccountPayableService.FindFinanceSummary(
                new FindFinanceSummaryRequest()
                {
                    EntityId = this.Payment.EntityId
                });

            View.PaymentControl.EntityBalance = financeSummaryResponse.FinanceSummary.BalanceDueLevel1 +
                                                financeSummaryResponse.FinanceSummary.BalanceDueLevel2 +
                                                financeSummaryResponse.FinanceSummary.BalanceDueLevel3 +
                                                financeSummaryResponse.FinanceSummary.BalanceDueLevel4 +
                                                financeSummaryResponse.FinanceSummary.BalanceDueLevel5;
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Publishes a one-element array, so subscribers receive just this payment together
            // with the given record state.
            ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Publish(
                new RecordChangedEventArgs<Payment>(new[]
                {
                    Payment
                }, recordState));
        }

        #region IDisposable Implementation
        protected override void Dispose(bool disposing)
        {
            // References are released only on explicit disposal, while the base disposal runs in
            // both cases.
            if (disposing)
            {
                _command = null;
                _commandInfo = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
