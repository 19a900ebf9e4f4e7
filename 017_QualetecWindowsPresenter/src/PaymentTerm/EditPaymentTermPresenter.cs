/*
 * Edits an existing payment term: the term named by the command's key is loaded from the account
 * receivable service, the user's changes are sent back as an update, and once saved Executed is
 * raised with the record's id and an update is reported.
 */
using System;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.PaymentTerm;

namespace Qualetec.Windows.Presenter.PaymentTerm
{
    public class EditPaymentTermPresenter : PaymentTermPresenter
    {
        public EditPaymentTermPresenter(Guid paymentTermId, IPaymentTermView view, PaymentTermCommandInfo commandInfo) : base(view, commandInfo)
        {
            PaymentTermId = paymentTermId;
        }

        public override event ExecuteItemHandler Executed;

        protected override void InitializeData()
        {
            PaymentTerm = GetPaymentTerm();
            View.BeginDataBinding();
            base.InitializeData();
            InitializePaymentTerm();
            View.EndDataBinding();
            View.PaymentTerm.InitialFocus();
        }

        protected override bool Execute()
        {
            var response = Agent.AccountReceivableService.UpdatePaymentTerm(new UpdatePaymentTermRequest { PaymentTerm = PaymentTerm });
            if (!response.Success)
            {
                DisplayMessage(response.Message);
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(PaymentTerm.Id);
            }
            NotifyChanged(Observer.RecordState.Update);
        }

        protected override void SetTitle()
        {
            (View as IView).Title = string.Format("Edit Payment Term -- {0}", PaymentTerm.PaymentTermName);
        }
    }
}
