/*
 * Lists received payments with server-side paging. Search resets paging and loads page 1, while
 * the grid's LoadData loads whichever page it asks for. Each load enumerates the service results
 * on a pool thread, adds them in chunks of 50, and stops early when Clear is clicked. On
 * completion it sets the header count, the selection and the grid's TotalRecords. A background
 * subscription to payment record changes merges saved received payments into the list when they
 * match the current search. The Add and Edit buttons open the payment manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View;
using Qualetec.Windows.View.ReceivePayment;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading;

namespace Qualetec.Windows.Presenter.ReceivePayment
{
	public class ReceivedPaymentPresenter : SearchPresenter<IReceivedPaymentView>
	{
		private PaymentCommandInfo _commandInfo;
		private AsyncBindingList<PaymentSummary> _receivedPayments;
		/// <summary>
		/// Set from a record-change event. Completion reselects this row, or the first row when it
		/// is unset.
		/// </summary>
		private Guid? _currentSelectedId;
		private SubscriptionToken _receivedPaymentToken;
		private IDisposable _observer;
		/// <summary>
		/// Rows reach the list in chunks of this size. With a page size of 50, a whole page arrives
		/// in one chunk.
		/// </summary>
		private const int BufferSize = 50;
		/// <summary>
		/// Written during enumeration on the pool thread and read in OnLoadPaymentsCompleted.
		/// </summary>
		int _totalRows;
		/// <summary>
		/// Every load joins this through TakeUntil, so a Clear click ends the running load.
		/// </summary>
		IObservable<EventPattern<EventArgs>> _clearClicked;
		readonly int PageSize = 50;

		public ReceivedPaymentPresenter(IReceivedPaymentView view, PaymentCommandInfo commandInfo)
			: base(view)
		{
			this._commandInfo = commandInfo;
		}

		public override void PreparePresenter()
		{
			this._receivedPayments = this.View.ReceivedPaymentGrid.CreateSource();
			this.View.AllowEdit = false;
			this.ViewTextHeaderName = "Manage Received Payments";
			this.View.ReceivedPaymentGrid.SupportPagination = true;
			this.View.ReceivedPaymentGrid.PageSize = PageSize;
			this.AddEventHandlers();

			PrepareObserver();

			base.PreparePresenter();
		}
		void PrepareObserver()
		{
			// FromEventPattern attaches the handler only while a load is subscribed to it, and
			// detaches it when that subscription ends.
			_clearClicked = Observable.FromEventPattern<EventHandler, EventArgs>((h) => View.FindReceivedControl.Clear += h, (h) => View.FindReceivedControl.Clear -= h);
		}

		protected override void InitializeData()
		{
			base.InitializeData();
			// The matching EndDataBinding comes in OnLoadPaymentsCompleted.
			this.View.ReceivedPaymentGrid.BeginDataBinding();
		}

		protected override void OnButtonClick(object sender, ButtonType buttonType)
		{
			switch (buttonType)
			{
				case ButtonType.Add:
					this.OnAddPayment();
					break;
				case ButtonType.Edit:
					this.OnEditPayment();
					break;
				// Every other button goes to the SearchPresenter base.
				default:
					base.OnButtonClick(sender, buttonType);
					break;
			}
		}

		protected override Query BuildQuery()
		{
			// Filtering comes from the find control in CreateRequest, not from this query.
			return new Query();
		}

		void AddEventHandlers()
		{
			this.View.FindReceivedControl.Search += FindReceivedControl_Search;
			this.View.ReceivedPaymentGrid.LoadData += ReceivedPaymentGrid_LoadData;
			// ThreadOption.Background delivers changes off the UI thread.
			this._receivedPaymentToken = ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Subscribe(this.OnReceivedPaymentChanged, ThreadOption.Background);
		}

		void RemoveEventHandlers()
		{
			this.View.FindReceivedControl.Search -= FindReceivedControl_Search;
			this.View.ReceivedPaymentGrid.LoadData -= ReceivedPaymentGrid_LoadData;
			ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Unsubscribe(this._receivedPaymentToken);
		}

		void OnReceivedPaymentChanged(RecordChangedEventArgs<Payment> args)
		{
			// One record of another payment type makes the whole event be ignored.
			if (args.Records.Any((p) => p.PaymentType != (int)TordeMex.PaymentType.Received))
			{
				return;
			}

			// Fresh summaries for the changed ids are fetched and added only if they match the
			// current search criteria.
			PaymentSummary[] payments = GetPaymentSummaries(args.Records);
			if (this.WithinTheCriteria(payments.AsQueryable()))
			{
				this._currentSelectedId = args.Records.FirstOrDefault().Id;
				this.View.ReceivedPaymentGrid.BeginDataBinding();
				// Merges the rows according to the record state, inside a binding pause, and then
				// selects the first changed record.
				this.SyncrhonizeList(this._receivedPayments, payments, args.RecordState);
				this.View.ReceivedPaymentGrid.EndDataBinding();
				this.View.ReceivedPaymentGrid.CurrentRow = _currentSelectedId.Value;
				this.View.AllowEdit = this._receivedPayments.Any();
			}
		}
		void OnAddPayment()
		{
			try
			{
				// The busy flag is cleared in finally even if Execute throws.
				ApplicationManager.ApplicationBusy(true);
				ApplicationManager.Manager<IReceivePaymentManager>().Execute(new AddCommand(ApplicationManager.GetFormDisplayMode(this.View as Form)));
			}
			finally
			{
				ApplicationManager.ApplicationBusy(false);
			}
		}

		void OnEditPayment()
		{
			try
			{
				ApplicationManager.ApplicationBusy(true);
				// Opens the row currently selected in the grid.
				ApplicationManager.Manager<IReceivePaymentManager>().Execute(new EditCommand(new PaymentCommandInfo() { UniqueId = this.View.ReceivedPaymentGrid.SelectedPayment.Id }, ApplicationManager.GetFormDisplayMode(this.View as Form)));
			}
			finally
			{
				ApplicationManager.ApplicationBusy(false);

			}
		}
		void FindReceivedControl_Search(object sender, EventArgs e)
		{
			this.SearchReceivedPayments();
		}
		void ReceivedPaymentGrid_LoadData(object sender, PaginationEventArgs e)
		{
			// A page change clears the rows and cancels the running load before the requested page
			// is fetched.
			_receivedPayments.Clear();
			DisposeObsever();
			OnSearchReceivedPayments(e);
		}

		void SearchReceivedPayments()
		{
			_receivedPayments.Clear();
			DisposeObsever();
			// Paging is reset, and page 1 is requested with the grid's current sort.
			this.View.ReceivedPaymentGrid.ResetPaging();
			OnSearchReceivedPayments(new PaginationEventArgs(1, PageSize) { SortOrder = this.View.ReceivedPaymentGrid.SortOrder, SortedMember = this.View.ReceivedPaymentGrid.SortedMember });
		}

		void OnSearchReceivedPayments(PaginationEventArgs args)
		{
			// Disposes any load still running before the new subscription replaces it.
			DisposeObsever();

			// OnLoadPaymentsCompleted runs on normal completion and after Clear ends the sequence,
			// but not after an error, which only shows a warning.
			_observer = GetAllReceivedPayments(args).ToObservable(Scheduler.Default)
				.TakeUntil(_clearClicked).
				Buffer(BufferSize).ObserveOn(Scheduler.Default).Finally(() => { }).Subscribe(data =>
				{
					_receivedPayments.AddRange(data);
				},
				ex =>
				{
					ApplicationManager.MessageShowWarning(ex.Message, "Unable to load received payments");
				},
				OnLoadPaymentsCompleted);
		}
		IEnumerable<PaymentSummary> GetAllReceivedPayments(PaginationEventArgs args)
		{
			// As an iterator, this service call waits until the observable enumerates it on the
			// pool thread.
			var response = Agent.AccountReceivableService.FindPaymentSummary(CreateRequest(args));
			if (!response.Success)
			{
				throw new Exception(response.Message);
			}

			_totalRows = response.TotalRows;

			foreach (var item in response.Payments)
			{
				yield return item;
			}
		}

		FindPaymentSummaryRequest CreateRequest(PaginationEventArgs args)
		{
			// Page 0 is treated as page 1 and written back into args. Page 3 with size 50 skips
			// 100 rows and takes 50.
			if (args.Page == 0)
			{
				args.Page = 1;
			}
			return new FindPaymentSummaryRequest()
			{
				Paging = new Paging()
				{
					Skip = (args.Page - 1) * args.PageSize,
					Take = args.PageSize,
					Descending = args.SortOrder ==  SortOrder.Descending,
					OrderBy = args.SortedMember,
				},
				PaymentNumber = this.View.FindReceivedControl.PaymentNumber,
				EntityId = this.View.FindReceivedControl.CustomerId,
				FilterDateType = this.View.FindReceivedControl.DateTypeFilter,
				DatePeriod = this.View.FindReceivedControl.Period,
				StartDate = this.View.FindReceivedControl.StartDate,
				EndDate = this.View.FindReceivedControl.EndDate,
			};
		}
		void OnLoadPaymentsCompleted()
		{
			if (this._receivedPayments == null)
				return;   // the screen closed while a load ran: closing ends the load, on a pool thread, after Dispose
			int totalRecords = _totalRows;
			// With 120 matches the header reads "Manage Received Payments (120)", and editing is
			// allowed only when the count is above zero.
			this.View.HeaderText(string.Format("{0} ({1})", this.ViewTextHeaderName, totalRecords));
			this.View.AllowEdit = (totalRecords > 0);
			if (_currentSelectedId.HasValue)
			{
				this.View.ReceivedPaymentGrid.CurrentRow = _currentSelectedId.Value;
			}
			else
			{
				this.View.ReceivedPaymentGrid.SelectFirstRow();
			}
            this.View.ReceivedPaymentGrid.EndDataBinding();
			this.View.ReceivedPaymentGrid.TotalRecords = _totalRows;
		}
		PaymentSummary[] GetPaymentSummaries(IList<Payment> payments)
		{
			// Summaries are requested by payment id only, ignoring the search filters.
			return Agent.AccountReceivableService.FindPaymentSummary(new FindPaymentSummaryRequest() { PaymentIds = payments.Select((q) => q.Id).ToArray() }).Payments;
		}

		void DisposeObsever()
		{
			// The field is cleared after disposal, so a repeated call does nothing.
			if (_observer != null)
			{
				_observer.Dispose();
				_observer = null;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unhooks events, cancels the load and clears fields. The null list is what
				// OnLoadPaymentsCompleted checks for.
				this.RemoveEventHandlers();
				DisposeObsever();
				this._clearClicked = null;
				this._commandInfo = null;
				this._receivedPayments = null;
				this._receivedPaymentToken = null;
			}
			base.Dispose(disposing);
		}
	}
}
