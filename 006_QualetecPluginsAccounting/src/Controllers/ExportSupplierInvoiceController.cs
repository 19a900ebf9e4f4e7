/*
 * Loads supplier invoices that are not yet exported into the ExportSupplierInvoice control's grid,
 * and reloads them when a listed invoice is modified elsewhere. A search clears the list and
 * starts a background pipeline. GetAllInvoices pages through the accounts-payable service 1000
 * rows at a time and yields each summary lazily, and Reactive Extensions groups the rows into
 * batches of 1500 that are appended to the grid's source. The subscription handle is kept so that
 * a new search, or disposal of the control, cancels any load still running. A record-changed
 * subscription starts a fresh search, and it is removed with the other handlers when the control
 * is disposed.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service;
using Qualetec.Observer;
using Qualetec.Windows;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Controls;
using Qualetec.Plugins.Accounting.Controls;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using System.Collections.Generic;
using System.Linq.Dynamic;
using Qualetec.Windows.Desktop.Controls;
using Qualetec.Plugins.Accounting.Controllers;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;

namespace Qualetec.Plugins.Accounting.Controllers
{
    public class ExportSupplierInvoiceController
    {
        #region data memebers
        private ExportSupplierInvoice control;
        /// <summary>
        /// Created by the control's grid, so adding to it fills the grid. It is cleared on each
        /// search and filled batch by batch from the pipeline.
        /// </summary>
        private AsyncBindingList<SupplierInvoiceSummary> _invoices;
        /// <summary>
        /// Handle of the running load; disposing it stops further batches from being added.
        /// </summary>
        private IDisposable _observable;
        /// <summary>
        /// Rows per batch added to the grid. With pages of 1000, the first batch of 1500 spans two
        /// service calls; a last, shorter batch is emitted when the paging ends.
        /// </summary>
        private const int BufferSize = 1500;
        private const int PageSize = 1000;
        /// <summary>
        /// Overwritten with the service's TotalRows on every page request.
        /// </summary>
        private int _totalRows;
        private SubscriptionToken _invoiceToken;
        #endregion

        public ExportSupplierInvoiceController(ExportSupplierInvoice control)
        {
            this.control = control;
            _invoices = this.control.Grid.CreateSource();
            AddEventHandlers();
        }

        #region helper methods

        private void AddEventHandlers()
        {
            this.control.SearchControl.Search += new EventHandler(SearchControl_Search);
            this.control.SearchControl.Clear += new EventHandler(SearchControl_Clear);
            this.control.Disposed += new EventHandler(control_Disposed);
            _invoiceToken = ObserverHelper.GetEvent<RecordChangedEvent<SupplierInvoice>>().Subscribe(OnInvoiceExported, ThreadOption.UIThread);
        }

        private void RemoveEventHandlers()
        {
            this.control.SearchControl.Search -= new EventHandler(SearchControl_Search);
            this.control.SearchControl.Clear -= new EventHandler(SearchControl_Clear);
            this.control.Disposed -= new EventHandler(control_Disposed);
	        // The token saved at subscription is what removes this application-wide subscription.
	        ObserverHelper.GetEvent<RecordChangedEvent<SupplierInvoice>>().Unsubscribe(_invoiceToken);
        }

        private void SearchControl_Search(object sender, EventArgs e)
        {
            SearchInvoices();
        }

        /// <summary>
        /// The old load is cancelled before the clear, so batches from the previous search cannot
        /// be appended after the list is emptied.
        /// </summary>
        private void SearchInvoices()
        {
            DisposeObserver();

            this._invoices.Clear();
            OnSearchInvoice();
        }

        private void OnSearchInvoice()
        {
            // The enumerable runs on a pool thread and requests each service page only when
            // earlier rows have been pulled. An exception from a failed page goes to the error
            // handler, which shows a warning and ends the load; rows already added stay in the
            // list.
            _observable = GetAllInvoices().ToObservable(Scheduler.Default).Buffer(BufferSize).ObserveOn(Scheduler.Default).Finally(() => { })
                           .Subscribe(
                            delegate(IList<SupplierInvoiceSummary> loadedData)
                            {
                                _invoices.AddRange(loadedData);
                            }, delegate(Exception exception)
                            {
                                ApplicationManager.MessageShowWarning(exception.Message, "Unable to load invoices");
                            });
        }

        private IEnumerable<SupplierInvoiceSummary> GetAllInvoices()
        {
            var currentStatus = control.SearchControl.StatusId;

            // Only Take is set here. After each call, Skip grows by Take, so successive requests
            // cover consecutive blocks of 1000 rows.
            FindSupplierInvoiceSummaryRequest request = new FindSupplierInvoiceSummaryRequest()
            {
                Paging = new Paging()
                {
                    Take = PageSize,
                },
                InvoiceNumber = control.SearchControl.InvoiceNumber,
                FilterDateType = control.SearchControl.DateTypeFilter,
                DatePeriod = control.SearchControl.Period,
                StartDate = control.SearchControl.StartDate,
                EndDate = control.SearchControl.EndDate,
                IncludeExported = false
            };

            FindSupplierInvoiceSummaryResponse response = null;

            // The loop stops only when a page comes back with no invoices. With 2000 matching
            // rows, for example, it makes three calls, and the last one returns nothing.
            do
            {
                response = Agent.AccountPayableService.FindSupplierInvoiceSummary(request);

                // Throwing here ends the enumeration and reaches the subscription's error handler.
                if (!response.Success)
                    throw new Exception(response.Message);

                _totalRows = response.TotalRows;

                request.Paging.Skip += request.Paging.Take;

                foreach (var invoice in response.SupplierInvoices)
                {
                    yield return invoice;
                }

            } while (response != null && response.SupplierInvoices.Any());
        }

        private void SearchControl_Clear(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reacts only to modified records that match a listed invoice by Id; other record states
        /// are ignored.
        /// </summary>
        private void OnInvoiceExported(RecordChangedEventArgs<SupplierInvoice> args)
        {
            if (args.Records != null && args.Records.Any() && args.RecordState == RecordState.Modified)
            {
                // A deferred query, enumerated again for each changed record checked below.
                var invoiceIds = this._invoices.Select(i => i.Id);

                //just search all invoices that a invoice is in the list
                if (args.Records.Where(i => invoiceIds.Contains(i.Id)).Any())
                {
                    // The whole list is reloaded rather than patched, so any invoice the service
                    // now reports as exported drops out of the results.
                    SearchInvoices();
                }
            }
        }

        /// <summary>
        /// Responsible to dispose the subscribed observer
        /// </summary>
        private void DisposeObserver()
        {
            // The handle is nulled after disposal, so a later search or a control disposal finds
            // nothing to dispose.
            if (_observable != null)
            {
                _observable.Dispose();
                _observable = null;
            }
        }

        /// <summary>
        /// Stops the load and unhooks every handler, including the application-wide record-changed
        /// subscription, so events no longer reach this controller.
        /// </summary>
        private void control_Disposed(object sender, EventArgs e)
        {
            DisposeObserver();
            RemoveEventHandlers();
        }
        #endregion
    }
}
