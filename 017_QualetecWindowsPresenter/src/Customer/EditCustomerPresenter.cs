/*
 * Drives the edit screen for one existing customer. It loads the customer and its finance summary
 * inside one data-binding bracket and sends edits to the accounts-receivable service. After a save
 * it retitles the view, raises Executed with the customer id and broadcasts an update. Invoice and
 * payment change events reload the summary only when a changed record belongs to this customer,
 * and Dispose drops those subscriptions.
 */
namespace Qualetec.Windows.Presenter.Customer
{
	using System;
	using System.Linq;
	using Common.CommandInfos;
	using DorlaBex.Proxy;
	using DorlaBex.Service.Common.DTO;
	using DorlaBex.Service.Common.Request;
	using DorlaBex.Service.Common.Response;
	using DorlaBex.Service.Contracts;
	using Qualetec.Observer;
	using Qualetec.Observer.EventArgs;
	using Qualetec.Observer.EventNotification;
	using Qualetec.Windows.Interfaces;
	using View.Customer;

	public class EditCustomerPresenter : CustomerPresenter
	{
		public override event ExecuteItemHandler Executed;

		public EditCustomerPresenter(ICustomerView view, CustomerCommandInfo commandInfo)
			: base(view, commandInfo)
		{
		}


		private SubscriptionToken _invoiceToken;
		private SubscriptionToken _paymentToken;


		public override void PreparePresenter()
		{
			View.Customer.AllowEditPrimaryContact = true;
			AddEventHandlers();
			base.PreparePresenter();
		}

		protected override void InitializeData()
		{
			// Customer must be set first, since the initialization steps and SetTitle below all
			// read it.
			Customer = GetCustomer();

			try
			{
				View.BeginDataBinding();
				base.InitializeData();
				InitializeCustomer();
				InitializeCustomerFinanceSummary();
				SetTitle();
			}
			finally
			{
				// Runs even when initialization throws, so the view is never left in binding mode.
				View.EndDataBinding();
			}
		}

		protected override bool Execute()
		{
            IAccountReceivableService service = Agent.AccountReceivableService;
			// Wraps the single edited customer in a one-element array, as the request carries a
			// collection.
			var response = service.UpdateCustomer(new UpdateCustomerRequest { Customers = new[] { Customer } });
			if (!response.Success)
			{
				ApplicationManager.MessageShowWarning(response.Message, "Unable to update customer");
			}
			// A failed save shows the service message and returns false.
			return response.Success;
		}

		protected override void OnSaved()
		{
			SetTitle();
			if (Executed != null)
			{
				Executed(Customer.Id);
			}
			NotifyChanged(RecordState.Update);
		}

		protected override void SetTitle()
		{
			View.Title = string.Format("Edit Customer -- {0} ({1})", Customer.CustomerName, Customer.CustomerCode);
		}

		private void AddEventHandlers()
		{
			// Keeps the tokens because Dispose needs them to unsubscribe these handlers.
			_invoiceToken = ObserverHelper.GetEvent<RecordChangedEvent<Invoice>>().Subscribe(OnInvoiceChanged);
			_paymentToken = ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Subscribe(OnReceivePayment);
		}

		private void RemoveEventHandlers()
		{
			ObserverHelper.GetEvent<RecordChangedEvent<Invoice>>().Unsubscribe(_invoiceToken);
			ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Unsubscribe(_paymentToken);
		}

		private void OnInvoiceChanged(RecordChangedEventArgs<Invoice> args)
		{
			// Invoices are matched on CustomerId, while payments below are matched on EntityId.
			if (args.Records.Any(i => i.CustomerId == Customer.Id))
			{
				InitializeCustomerFinanceSummary();
			}
		}

		private void OnReceivePayment(RecordChangedEventArgs<Payment> args)
		{
			if (args.Records.Any(p => p.EntityId == Customer.Id))
			{
				InitializeCustomerFinanceSummary();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribing here stops change events from reaching a disposed presenter.
				RemoveEventHandlers();

				_invoiceToken = null;
				_paymentToken = null;
			}
			base.Dispose(disposing);
		}
	}
}
