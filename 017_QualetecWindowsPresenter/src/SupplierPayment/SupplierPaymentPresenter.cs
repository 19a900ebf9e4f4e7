/*
 * Shared base for the supplier payment entry presenters, holding the Payment being worked on and
 * the command info the screen was opened with. Preparing the presenter hooks the invoice-due grid,
 * so opening a due invoice starts the supplier invoice manager in edit mode. Loading data fills
 * the supplier balance from the account payable service before base initialization runs.
 * NotifyChanged publishes the current Payment on the shared record-changed event, which list
 * screens such as ManageSupplierPaymentPresenter subscribe to.
 */
using System;
using System.CodeDom;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.SupplierPayment;
using Qualetec.Observer.EventNotification;
using Qualetec.Observer;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Observer.EventArgs;

namespace Qualetec.Windows.Presenter.SupplierPayment
{
	public abstract class SupplierPaymentPresenter : ModePresenter<ISupplierPaymentView>
	{
		PaymentCommandInfo _commandInfo;
		/// <summary>
		/// Set by subclasses; InitializeSupplierBalance and InitializePaymentHeader read it.
		/// </summary>
		protected Payment Payment { get; set; }
		protected PaymentCommandInfo CommandInfo
		{
			get
			{
				return this._commandInfo;
			}
		}
		protected SupplierPaymentPresenter(ISupplierPaymentView view, PaymentCommandInfo commandInfo)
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
			// The balance is filled before base.InitializeData, so it is already set when base
			// initialization runs.
			this.InitializeSupplierBalance();
			base.InitializeData();
		}

		void AddEventHadlers()
		{
			this.View.PaymentControl.InvoiceDueGrid.DisplaySupplierInvoiceDue += InvoiceDueGrid_DisplaySupplierInvoiceDue;
		}

		void RemoveEventHadlers()
		{
			this.View.PaymentControl.InvoiceDueGrid.DisplaySupplierInvoiceDue -= InvoiceDueGrid_DisplaySupplierInvoiceDue;
		}


		void InvoiceDueGrid_DisplaySupplierInvoiceDue(object sender, EventArgs e)
		{
			this.OnDisplaySupplierInvoice();
		}

		protected virtual void OnDisplaySupplierInvoice()
		{
			SupplierInvoiceDueSummary summary = this.View.PaymentControl.InvoiceDueGrid.SelectedSupplierInvoice;
			// With no invoice selected, nothing is opened.
			if (summary != null)
			{
				ApplicationManager.Manager<ISupplierInvoiceManager>().Execute(new EditCommand(new SupplierInvoiceCommandInfo() { UniqueId = summary.Id }));
			}
		}
		protected virtual void InitializePaymentHeader()
		{
			this.View.PaymentControl.SupplierId = this.Payment.EntityId;
			this.View.PaymentControl.Amount = this.Payment.Amount;
		}
		protected void InitializeSupplierBalance()
		{
			// Skips the service call when there is no payment or its EntityId is empty, and leaves
			// the balance field unchanged.
			if (this.Payment == null || this.Payment.EntityId.Equals(Guid.Empty))
			{
				return;
			}

			var response = Agent.AccountPayableService.FindFinanceSummary(new FindFinanceSummaryRequest() { EntityId = this.Payment.EntityId });
			// The balance is the sum of the five due levels, for example 100 + 0 + 50 + 0 + 25 =
			// 175.
			this.View.PaymentControl.SupplierBalance =
				response.FinanceSummary.BalanceDueLevel1 +
				response.FinanceSummary.BalanceDueLevel2 +
				response.FinanceSummary.BalanceDueLevel3 +
				response.FinanceSummary.BalanceDueLevel4 +
				response.FinanceSummary.BalanceDueLevel5;
		}

		protected void NotifyChanged(RecordState recordState)
		{
			// Publishes a one-element array holding the current Payment with the given state;
			// subscribers such as ManageSupplierPaymentPresenter look up its summary by Id.
			ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Publish(new RecordChangedEventArgs<Payment>(new Payment[] { Payment }, recordState));
		}
	}
}
