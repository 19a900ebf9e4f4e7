/*
 * Runs the supplier payment search screen. A search click or a grid page request clears the bound
 * list, cancels any running load and starts a new one. Each load calls the account payable service
 * once for one page, then streams the rows on pool threads into the grid source in batches of up
 * to 50, and stops early when the find control's Clear fires. On completion the header shows the
 * total count and the grid selection is set. Payment change notifications from the shared event
 * hub update the grid in place, and the Add and Edit buttons hand off to the payment manager.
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
using Qualetec.Windows.View.SupplierPayment;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading;

namespace Qualetec.Windows.Presenter.SupplierPayment
{
	public class ManageSupplierPaymentPresenter : SearchPresenter<IFindSupplierPaymentView>
	{
		private PaymentCommandInfo _commandInfo;
		/// <summary>
		/// Grid-bound source created in PreparePresenter and set to null in Dispose, which
		/// OnLoadPaymentsCompleted checks for.
		/// </summary>
		private AsyncBindingList<PaymentSummary> _paidPayments;
		/// <summary>
		/// Id of the payment last reported as changed; nothing resets it, so every later completed
		/// load selects that row instead of the first.
		/// </summary>
		private Guid? _currentSelectedId;
		private SubscriptionToken _paidPaymentToken;
		private IDisposable _observer;
		/// <summary>
		/// Most rows handed to one AddRange call; with a page of at most 50 rows the whole page
		/// arrives in a single batch.
		/// </summary>
		private const int BufferSize = 50;
		/// <summary>
		/// Written from the service response while a load enumerates, then read at completion for
		/// the header and the pager.
		/// </summary>
		int _totalRows;
		/// <summary>
		/// Each load stops taking rows when this Clear event fires.
		/// </summary>
		IObservable<EventPattern<EventArgs>> _clearClicked;
		readonly int PageSize = 50;

		public ManageSupplierPaymentPresenter(IFindSupplierPaymentView view, PaymentCommandInfo commandInfo)
			: base(view)
		{
			this._commandInfo = commandInfo;
		}

		public override void PreparePresenter()
		{
			// The source must exist before AddEventHandlers, because the search and change
			// handlers write into it.
			this._paidPayments = this.View.PaidPaymentGrid.CreateSource();
			this.View.AllowEdit = false;
			this.ViewTextHeaderName = "Manage Supplier Payments";
			this.View.PaidPaymentGrid.SupportPagination = true;
			this.View.PaidPaymentGrid.PageSize = PageSize;
			this.AddEventHandlers();

			// Must be built before any search starts, since OnSearchPaidPayments passes
			// _clearClicked to TakeUntil.
			PrepareObserver();

			base.PreparePresenter();
		}
		void PrepareObserver()
		{
			_clearClicked = Observable.FromEventPattern<EventHandler, EventArgs>((h) => View.FindPaidControl.Clear += h, (h) => View.FindPaidControl.Clear -= h);
		}

		protected override void InitializeData()
		{
			base.InitializeData();
			// Paired with the EndDataBinding call in OnLoadPaymentsCompleted.
			this.View.PaidPaymentGrid.BeginDataBinding();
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
				default:
					base.OnButtonClick(sender, buttonType);
					break;
			}
		}

		protected override Query BuildQuery()
		{
			// The base query is empty; the real filters come from the find control in
			// CreateRequest.
			return new Query();
		}

		void AddEventHandlers()
		{
			this.View.FindPaidControl.Search += FindPaidPaymentControl_Search;
			this.View.PaidPaymentGrid.LoadData += PaidPaymentGrid_LoadData;
			// The token is kept so that RemoveEventHandlers can unsubscribe the same handler.
			this._paidPaymentToken = ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Subscribe(this.OnPaidPaymentChanged, ThreadOption.Background);
		}

		void RemoveEventHandlers()
		{
			this.View.FindPaidControl.Search -= FindPaidPaymentControl_Search;
			this.View.PaidPaymentGrid.LoadData -= PaidPaymentGrid_LoadData;
			ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Unsubscribe(this._paidPaymentToken);
		}

		void OnPaidPaymentChanged(RecordChangedEventArgs<Payment> args)
		{
			// A notification that holds any payment not of the Received type is ignored entirely,
			// even if other records in it would match.
			if (args.Records.Any((p) => p.PaymentType != (int)TordeMex.PaymentType.Received))
			{
				return;
			}

			// Changed records are re-read as PaymentSummary rows so they match the rows that
			// search results put in the list.
			PaymentSummary[] payments = GetPaymentSummaries(args.Records);
			if (this.WithinTheCriteria(payments.AsQueryable()))
			{
				// The first changed record is selected now and stays the selection after later
				// loads.
				this._currentSelectedId = args.Records.FirstOrDefault().Id;
				this.View.PaidPaymentGrid.BeginDataBinding();
				this.SyncrhonizeList(this._paidPayments, payments, args.RecordState);
				this.View.PaidPaymentGrid.EndDataBinding();
				this.View.PaidPaymentGrid.CurrentRow = _currentSelectedId.Value;
				this.View.AllowEdit = this._paidPayments.Any();
			}
		}
		void OnAddPayment()
		{
			try
			{
				// Busy is cleared in finally, so it resets even if the manager throws.
				ApplicationManager.ApplicationBusy(true);
				ApplicationManager.Manager<IPaySupplierInvoiceManager>().Execute(new AddCommand(ApplicationManager.GetFormDisplayMode(this.View as Form)));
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
				ApplicationManager.Manager<IPaySupplierInvoiceManager>().Execute(new EditCommand(new PaymentCommandInfo() { UniqueId = this.View.PaidPaymentGrid.SelectedPayment.Id }, ApplicationManager.GetFormDisplayMode(this.View as Form)));
			}
			finally
			{
				ApplicationManager.ApplicationBusy(false);

			}
		}
		void FindPaidPaymentControl_Search(object sender, EventArgs e)
		{
			this.SearchPaidPayments();
		}
		void PaidPaymentGrid_LoadData(object sender, PaginationEventArgs e)
		{
			// A grid page change keeps the grid's paging state, clears the rows and cancels the
			// running load before fetching the requested page.
			_paidPayments.Clear();
			DisposeObsever();
			OnSearchPaidPayments(e);
		}

		void SearchPaidPayments()
		{
			_paidPayments.Clear();
			DisposeObsever();
			// A new search resets the pager and always asks for page 1 with the grid's current
			// sort.
			this.View.PaidPaymentGrid.ResetPaging();
			OnSearchPaidPayments(new PaginationEventArgs(1, PageSize) { SortOrder = this.View.PaidPaymentGrid.SortOrder, SortedMember = this.View.PaidPaymentGrid.SortedMember });
		}

		void OnSearchPaidPayments(PaginationEventArgs args)
		{
			// Stops an earlier load from feeding more rows into the list.
			DisposeObsever();

			// GetAllPaidPayments is lazy, so the service call runs on the default scheduler when
			// subscribed, not on the calling thread; a Clear click completes the sequence early,
			// which still flushes the buffer and runs OnLoadPaymentsCompleted.
			_observer = GetAllPaidPayments(args).ToObservable(Scheduler.Default)
				.TakeUntil(_clearClicked).
				Buffer(BufferSize).ObserveOn(Scheduler.Default).Finally(() => { }).Subscribe(data =>
				{
					_paidPayments.AddRange(data);
				},
				ex =>
				{
					// Receives the exception thrown by GetAllPaidPayments on a failed response;
					// OnLoadPaymentsCompleted is not called after an error.
					ApplicationManager.MessageShowWarning(ex.Message, "Unable to load received payments");
				},
				OnLoadPaymentsCompleted);
		}
		IEnumerable<PaymentSummary> GetAllPaidPayments(PaginationEventArgs args)
		{
			var response = Agent.AccountPayableService.FindPaymentSummary(CreateRequest(args));
			if (!response.Success)
			{
				throw new Exception(response.Message);
			}

			// Set before any row is yielded, so the total is in place by the time completion runs.
			_totalRows = response.TotalRows;

			foreach (var item in response.Payments)
			{
				yield return item;
			}
		}

		FindPaymentSummaryRequest CreateRequest(PaginationEventArgs args)
		{
			// Page 0 is treated as page 1, and the caller's args object itself is changed.
			if (args.Page == 0)
			{
				args.Page = 1;
			}
			// Pages are 1-based: page 3 with PageSize 50 gives Skip 100 and Take 50.
			return new FindPaymentSummaryRequest()
			{
				Paging = new Paging()
				{
					Skip = (args.Page - 1) * args.PageSize,
					Take = args.PageSize,
					Descending = args.SortOrder ==  SortOrder.Descending,
					OrderBy = args.SortedMember,
				},
				PaymentNumber = this.View.FindPaidControl.PaymentNumber,
				EntityId = this.View.FindPaidControl.SupplierId,
				FilterDateType = this.View.FindPaidControl.DateTypeFilter,
				DatePeriod = this.View.FindPaidControl.Period,
				StartDate = this.View.FindPaidControl.StartDate,
				EndDate = this.View.FindPaidControl.EndDate,
			};
		}
		void OnLoadPaymentsCompleted()
		{
			if (this._paidPayments == null)
				return;   // the screen closed while a load ran: closing ends the load, on a pool thread, after Dispose
			int totalRecords = _totalRows;
			// Shows the server's total match count, for example "Manage Supplier Payments (120)",
			// not the number of rows on this page.
			this.View.HeaderText(string.Format("{0} ({1})", this.ViewTextHeaderName, totalRecords));
			this.View.AllowEdit = (totalRecords > 0);
			if (_currentSelectedId.HasValue)
			{
				this.View.PaidPaymentGrid.CurrentRow = _currentSelectedId.Value;
			}
			else
			{
				this.View.PaidPaymentGrid.SelectFirstRow();
			}
            this.View.PaidPaymentGrid.EndDataBinding();
			this.View.PaidPaymentGrid.TotalRecords = _totalRows;
		}
		PaymentSummary[] GetPaymentSummaries(IList<Payment> payments)
		{
			// Looks summaries up only by the ids of the changed records, with no paging or
			// find-control filters.
			return Agent.AccountPayableService.FindPaymentSummary(new FindPaymentSummaryRequest() { PaymentIds = payments.Select((q) => q.Id).ToArray() }).Payments;
		}

		void DisposeObsever()
		{
			if (_observer != null)
			{
				// Disposing the subscription detaches the Clear handler and stops row delivery;
				// setting the field to null makes repeat calls do nothing.
				_observer.Dispose();
				_observer = null;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribing and cancelling the load come before the list is set to null.
				this.RemoveEventHandlers();
				DisposeObsever();
				this._clearClicked = null;
				this._commandInfo = null;
				this._paidPayments = null;
				this._paidPaymentToken = null;
			}
			base.Dispose(disposing);
		}
	}
}
