/*
 * Edits a recorded received payment: the payment named by the view's id is loaded from the
 * accounts receivable service; only its date, method, reference and memo may change (the amount and
 * the invoices it paid stay as recorded). Saving sends the payment back as an update and announces
 * it.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.ReceivePayment;

namespace Qualetec.Windows.Presenter.ReceivePayment
{
    public class EditPaymentPresenter : ReceivePaymentPresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditPaymentPresenter(IReceivePaymentView view, PaymentCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            // The payment is found by the view's id. On failure, or when nothing matches, the
            // method returns before binding and before base.InitializeData, so no customer balance
            // is loaded.
            var response = Agent.AccountReceivableService.FindPayment(new FindPaymentRequest { PaymentId = View.UniqueId });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load received payment");
                return;
            }
            Payment = response.Payments.FirstOrDefault();
            if (Payment == null)
                return;
            View.BeginDataBinding();
            // Fills the customer and amount from the loaded payment. The four fields below come
            // from it too.
            InitializePaymentHeader();
            View.PaymentControl.PaymentDate = Payment.PaymentDate;
            View.PaymentControl.PaymentMethodId = Payment.PaymentMethodId;
            View.PaymentControl.Reference = Payment.Reference;
            View.PaymentControl.Memo = Payment.Memo;
            View.PaymentControl.AllowLimitedEdit = true;
            View.EndDataBinding();
            // Runs after Payment is set, so the base InitializeCustomerBalance sees the customer's
            // EntityId.
            base.InitializeData();
            View.PaymentControl.InitialFocus();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Only these four fields are copied back. Every other value on Payment is sent exactly
            // as it was loaded.
            Payment.PaymentDate = View.PaymentControl.PaymentDate;
            Payment.PaymentMethodId = View.PaymentControl.PaymentMethodId;
            Payment.Reference = View.PaymentControl.Reference;
            Payment.Memo = View.PaymentControl.Memo;
        }

        protected override bool Execute()
        {
            // The whole Payment object is sent as the update.
            var response = Agent.AccountReceivableService.UpdatePayment(new UpdatePaymentRequest { Payment = Payment });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update received payment");
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            SetTitle();
            // Publishes an Update record-change, which ReceivedPaymentPresenter subscribes to so
            // it can refresh its list.
            NotifyChanged(RecordState.Update);
            if (Executed != null)
            {
                Executed(Payment.Id);
            }
        }

        protected override void SetTitle()
        {
            // The title is generic while no payment is loaded, and shows the payment number once
            // one is.
            View.Title = Payment == null ? "Received Payment" : string.Format("Edit Received Payment -- {0}", Payment.PaymentNumber);
        }
    }
}
