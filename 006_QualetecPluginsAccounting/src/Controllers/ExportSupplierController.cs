/*
 * Loads suppliers for export into the grid of an ExportSupplierControl whenever its search control
 * raises Search. A lazy iterator pages the payable service, and a Reactive Extensions pipeline
 * groups the suppliers into batches on pool threads and appends each batch to the grid's binding
 * list. Failures show as a warning. Each search cancels the previous load and clears the list, and
 * disposing the control cancels any load and detaches both handlers.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Accounting.Controls;
using Qualetec.Windows.Controls;
using System;
using System.Collections.Generic;
using Qualetec.Windows;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace Qualetec.Plugins.Accounting.Controllers
{
    public class ExportSupplierController
    {
        ExportSupplierControl control;
        AsyncBindingList<Supplier> _suppliers;
        IDisposable _observable;
        /// <summary>
        /// Suppliers gathered before a batch is appended; with pages of 1000, the first batch spans
        /// two pages.
        /// </summary>
        private const int BufferSize = 1500;
        int _totalRows;

        public ExportSupplierController(ExportSupplierControl control)
        {
            this.control = control;
            _suppliers = this.control.Grid.CreateSource();

            AddEventHandlers();
        }

        private void AddEventHandlers()
        {
            control.SearchControl.Search += new EventHandler(SearchControl_Search);
            control.Disposed += new EventHandler(control_Disposed);
        }

        private void RemoveEventHandlers()
        {
            control.SearchControl.Search -= new EventHandler(SearchControl_Search);
            control.Disposed -= new EventHandler(control_Disposed);
        }

        void SearchControl_Search(object sender, EventArgs e)
        {
            SearchSuppliers();
        }

        private void SearchSuppliers()
        {
            // Stops the earlier load before clearing, so its later batches don't mix with the new
            // results.
            DisposeObserver();
            _suppliers.Clear();
            OnSearchSupplier();
        }

        private void OnSearchSupplier()
        {
            // Items are pulled from GetAllSuppliers only as the pipeline consumes them. The last
            // partial batch is appended when the sequence ends, so 1,200 suppliers arrive as a
            // single batch of 1,200.
            this._observable = this.GetAllSuppliers().ToObservable<Supplier>(Scheduler.Default)
                .Buffer<Supplier>(BufferSize).ObserveOn<IList<Supplier>>(Scheduler.Default).Finally(delegate
                {
                }).Subscribe<IList<Supplier>>(delegate(IList<Supplier> loadedData)
                {
                    _suppliers.AddRange(loadedData);
                }, delegate(Exception exception)
                {
                    ApplicationManager.MessageShowWarning(exception.Message, "Unable to load suppliers");
                });
        }

        private IEnumerable<Supplier> GetAllSuppliers()
        {
            // Inactive suppliers are included only when the search control asks for them; the date
            // filters are passed through unchanged.
            FindSupplierRequest request = new FindSupplierRequest
            {
                Paging = new global::System.Linq.Dynamic.Paging
                {
                    Take = 1000
                },
                SupplierName = this.control.SearchControl.SupplierName,
                IncludeInActive = this.control.SearchControl.IncludeInActive,
                FilterDateType = this.control.SearchControl.DateTypeFilter,
                DatePeriod = this.control.SearchControl.Period,
                StartDate = this.control.SearchControl.StartDate,
                EndDate = this.control.SearchControl.EndDate
            };
            FindSupplierResponse response = null;
            // Skip grows by Take after every call, and paging stops only at an empty page, so
            // exactly 1,000 matches still need a second call at Skip 1000.
            do
            {
                response = Agent.AccountPayableService.FindSupplier(request);
                if (!response.Success)
                {
                    // The exception ends the sequence and reaches the subscriber's error handler,
                    // which shows it as a warning.
                    throw new Exception(response.Message);
                }
                this._totalRows = response.TotalRows;
                request.Paging.Skip += request.Paging.Take;
                foreach (Supplier supplier in response.Suppliers)
                {
                    yield return supplier;
                }
            }
            while ((response != null) && response.Suppliers.Any<Supplier>());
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
        /// Handlers are removed with new delegates for the same methods, which compare equal to the
        /// ones added.
        /// </summary>
        void control_Disposed(object sender, EventArgs e)
        {
            DisposeObserver();
            RemoveEventHandlers();
        }
    }
}
