/*
 * Loads invoice summaries for export into the grid of an ExportInvoiceControl whenever its search
 * control raises Search. It also reloads them when ObserverHelper reports a modified invoice that
 * is already listed. A lazy iterator pages the receivable service, and a Reactive Extensions
 * pipeline groups the results into batches on pool threads and appends each batch to the grid's
 * binding list. Failures show as a warning. Each new search cancels the previous load and clears
 * the list, and disposing the control cancels any load and detaches every handler and
 * subscription.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Accounting.Controls;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Desktop.Controls;
using System;
using System.Collections.Generic;
using Qualetec.Windows;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Qualetec.Observer;
using Qualetec.Observer.EventNotification;
using Qualetec.Observer.EventArgs;

namespace Qualetec.Plugins.Accounting.Controllers
{
    public class ExportInvoiceController
    {
        ExportInvoiceControl control;
        AsyncBindingList<InvoiceSummary> _invoices;
        IDisposable _observable;
        /// <summary>
        /// Summaries collected before a batch is appended; with pages of 1000, the first batch
        /// spans two pages.
        /// </summary>
        private const int BufferSize = 1500;
        int _totalRows;
        private SubscriptionToken _invoiceToken;

        public ExportInvoiceController(ExportInvoiceControl control)
        {
            this.control = control;
            _invoices = this.control.Grid.CreateSource();

            AddEventHandlers();
        }

        private void AddEventHandlers()
        {
            control.SearchControl.Search += new EventHandler(SearchControl_Search);
            control.Disposed += new EventHandler(control_Disposed);

            // Change notifications arrive on the UI thread, so OnInvoiceExported can read the list
            // and restart the search there.
            _invoiceToken = ObserverHelper.GetEvent<RecordChangedEvent<Invoice>>().Subscribe(OnInvoiceExported, ThreadOption.UIThread);
        }

        private void RemoveEventHandlers()
        {
            control.SearchControl.Search -= new EventHandler(SearchControl_Search);
            control.Disposed -= new EventHandler(control_Disposed);

            ObserverHelper.GetEvent<RecordChangedEvent<Invoice>>().Unsubscribe(_invoiceToken);
        }

        void SearchControl_Search(object sender, EventArgs e)
        {
            SearchInvoices();
        }

        private void SearchInvoices()
        {
            // The earlier load is stopped before the list is cleared so that its remaining batches
            // are not appended to the new results.
            DisposeObserver();
            _invoices.Clear();
            OnSearchInvoice();
        }

        private void OnSearchInvoice()
        {
            // GetAllInvoices runs on a pool thread and fetches pages only as the pipeline pulls
            // items. Full batches are appended as they fill, and the last partial batch is
            // appended when the sequence ends, so 2,300 matches arrive as 1,500 then 800. A
            // service error ends the load and shows a warning, and rows already appended stay in
            // the list.
            this._observable = this.GetAllInvoices().ToObservable<InvoiceSummary>(Scheduler.Default)
                .Buffer<InvoiceSummary>(BufferSize).ObserveOn<IList<InvoiceSummary>>(Scheduler.Default).Finally(delegate
                {
                }).Subscribe<IList<InvoiceSummary>>(delegate(IList<InvoiceSummary> loadedData)
                {
                    _invoices.AddRange(loadedData);
                }, delegate(Exception exception)
                {
                    ApplicationManager.MessageShowWarning(exception.Message, "Unable to load invoices");
                });
        }

        private IEnumerable<InvoiceSummary> GetAllInvoices()
        {
            // Credit notes, void, already exported and cash sale invoices are excluded; a status
            // id of null or 0 means no status filter.
            FindInvoiceSummaryRequest request = new FindInvoiceSummaryRequest
            {
                Paging = new global::System.Linq.Dynamic.Paging
                {
                    Take = 1000
                },
                InvoiceNumber = this.control.SearchControl.InvoiceNumber,
                InvoiceStatus = (this.control.SearchControl.StatusId.GetValueOrDefault() == 0) ? null : this.control.SearchControl.StatusId,
                IncludeCreditNote = false,
                IncludeVoid = false,
                IncludeExported = false,
                IncludeCashSales = false,
                FilterDateType = this.control.SearchControl.DateTypeFilter,
                DatePeriod = this.control.SearchControl.Period,
                StartDate = this.control.SearchControl.StartDate,
                EndDate = this.control.SearchControl.EndDate
            };
            FindInvoiceSummaryResponse response = null;
            // Each call fetches the next page by advancing Skip by Take. The loop ends only when a
            // page comes back empty, so 2,300 matches take four calls: Skip 0, 1000, 2000 (300
            // rows) and 3000 (none).
            do
            {
                response = Agent.AccountReceivableService.FindInvoiceSummary(request);
                if (!response.Success)
                {
                    throw new Exception(response.Message);
                }
                this._totalRows = response.TotalRows;
                request.Paging.Skip += request.Paging.Take;
                foreach (InvoiceSummary invoice in response.Invoices)
                {
                    yield return invoice;
                }
            }
            while ((response != null) && response.Invoices.Any<InvoiceSummary>());
        }

        /// <summary>
        /// Reruns the whole search when at least one modified invoice in the notification is
        /// already in the list. Other record states, empty notifications and invoices not shown are
        /// ignored.
        /// </summary>
        void OnInvoiceExported(RecordChangedEventArgs<Invoice> args)
        {
            if (args.Records != null
                && args.Records.Any()
                && args.RecordState == Observer.RecordState.Modified)
            {
                IEnumerable<Guid> invoiceIds = _invoices.Select(i => i.Id);
                if (args.Records.Where(i => invoiceIds.Contains(i.Id)).Any())
                {
                    SearchInvoices();
                }
            }
        }

        /// <summary>
        /// Looks up summaries for the given invoices by id in a single unpaged request and returns
        /// the response's array.
        /// </summary>
        private InvoiceSummary[] GetInvoiceSummaries(IList<Invoice> Invoices)
        {
            FindInvoiceSummaryRequest request = new FindInvoiceSummaryRequest()
            {
                InvoiceIds = Invoices.Select(wo => wo.Id).ToArray()
            };

            return Agent.AccountReceivableService.FindInvoiceSummary(request).Invoices;
        }

        private void DisposeObserver()
        {
            if (this._observable != null)
            {
                this._observable.Dispose();
                this._observable = null;
            }
        }

        /// <summary>
        /// Stops any load and detaches the search, disposal and change-event handlers, so nothing
        /// calls back into the disposed control.
        /// </summary>
        void control_Disposed(object sender, EventArgs e)
        {
            DisposeObserver();
            RemoveEventHandlers();
        }
    }
}
