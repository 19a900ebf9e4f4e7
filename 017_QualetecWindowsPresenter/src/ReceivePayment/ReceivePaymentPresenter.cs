/*
 * Forms the common base of the add and edit received-payment presenters. It keeps the Payment
 * being worked on and the command info passed in. PreparePresenter hooks the invoice grid's
 * display request to the overridable OnDisplayInvoice. InitializeData loads the customer balance,
 * so subclasses set Payment before calling it.
 */
using System;
using System.CodeDom;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.ReceivePayment;
using Qualetec.Observer.EventNotification;
using Qualetec.Observer;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Observer.EventArgs;

namespace Qualetec.Windows.Presenter.ReceivePayment
{
	public abstract class ReceivePaymentPresenter : ModePresenter<IReceivePaymentView>
	{
		PaymentCommandInfo _commandInfo;
		protected Payment Payment { get; set; }
		protected PaymentCommandInfo CommandInfo
		{
			get
			{
				return this._commandInfo;
			}
		}
		protected ReceivePaymentPresenter(IReceivePaymentView view, PaymentCommandInfo commandInfo)
			: base(view)
		{
			this._commandInfo = commandInfo;
		}

		public override void PreparePresenter()
		{
			this.AddEventHadlers();
			base.PreparePresenter();
		}

		protected override void InitializeData()
		{
			this.InitializeCustomerBalance();
			base.InitializeData();
		}

		void AddEventHadlers()
		{
			this.View.PaymentControl.InvoiceDueGrid.DisplayInvoiceDue += InvoiceDueGrid_DisplayInvoiceDue;
		}

		void RemoveEventHadlers()
		{
			this.View.PaymentControl.InvoiceDueGrid.DisplayInvoiceDue -= InvoiceDueGrid_DisplayInvoiceDue;
		}


		void InvoiceDueGrid_DisplayInvoiceDue(object sender, EventArgs e)
		{
			this.OnDisplayInvoice();
		}

		/// <summary>
		/// Opens the selected invoice in the invoice manager's edit command. With nothing selected
		/// it does nothing. The add presenter overrides this with an empty method.
		/// </summary>
		protected virtual void OnDisplayInvoice()
		{
			InvoiceDueSummary summary = this.View.PaymentControl.InvoiceDueGrid.SelectedInvoice;
			if (summary != null)
			{
				ApplicationManager.Manager<IInvoiceManager>().Execute(new EditCommand(new InvoiceCommandInfo() { UniqueId = summary.Id }));
			}
		}
		protected virtual void InitializePaymentHeader()
		{
			this.View.PaymentControl.CustomerId = this.Payment.EntityId;
			this.View.PaymentControl.Amount = this.Payment.Amount;
		}
		protected void InitializeCustomerBalance()
		{
			// Skips the lookup when there is no payment or no customer yet.
			if (this.Payment == null || this.Payment.EntityId.Equals(Guid.Empty))
			{
				return;
			}

			var response = Agent.AccountReceivableService.FindFinanceSummary(new FindFinanceSummaryRequest() { EntityId = this.Payment.EntityId });
			// The balance is the sum of the five due levels, so 100, 50, 0, 0 and 25 give 175.
			this.View.PaymentControl.CustomerBalance =
				response.FinanceSummary.BalanceDueLevel1 +
				response.FinanceSummary.BalanceDueLevel2 +
				response.FinanceSummary.BalanceDueLevel3 +
				response.FinanceSummary.BalanceDueLevel4 +
				response.FinanceSummary.BalanceDueLevel5;
		}

		protected void NotifyChanged(RecordState recordState)
		{
			// The current Payment is published as a one-element array with the given state.
			ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Publish(new RecordChangedEventArgs<Payment>(new Payment[] { Payment }, recordState));
		}
	}
}
