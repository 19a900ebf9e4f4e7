/*
 * Adds a new payment term by overriding the base presenter's hooks: it creates a fresh record,
 * sends it to the account receivable service, and once saved raises Executed with the record's id
 * and reports an insertion.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.PaymentTerm;



namespace Qualetec.Windows.Presenter.PaymentTerm
{
    public class AddPaymentTermPresenter : PaymentTermPresenter
    {
        #region Constructors

        public AddPaymentTermPresenter(IPaymentTermView view, PaymentTermCommandInfo commandInfo) : base(view, commandInfo)
        {
        }

        #endregion

        #region Protected Methods

        public override event ExecuteItemHandler Executed;

        protected override void InitializeData()
        {
            // The base data load runs between BeginDataBinding and EndDataBinding, and focus is
            // set only after binding ends.
            View.BeginDataBinding();
            base.InitializeData();
            View.EndDataBinding();
            View.PaymentTerm.InitialFocus();
        }

        protected override void ProcessDataTobeSaved()
        {
            // The new record is assigned before the base step runs, so whatever that step fills in
            // lands on it.
            PaymentTerm = Qualetec.DorlaBex.Service.Common.DTO.PaymentTerm.CreateNew();
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            var request = new AddPaymentTermRequest { PaymentTerm = PaymentTerm };
            var response = Agent.AccountReceivableService.AddPaymentTerm(request);

            // On failure the service message is shown and false is returned.
            if (!response.Success)
            {
                DisplayMessage(response.Message);
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            // Executed is null when nothing is subscribed; subscribers hear before the Inserted
            // notice.
            if (Executed != null)
            {
                Executed(PaymentTerm.Id);
            }
            NotifyChanged(Observer.RecordState.Inserted);
        }

        protected override void SetTitle()
        {
            (View as IView).Title = "Add Payment Term";
        }

        #endregion
    }
}
