/*
 * Searches and lists product price books. A search runs on load, from the find control, or when a
 * category is assigned to a price book. Each search cancels any load still running, clears the
 * list and pages rows from the product service on a background scheduler, adding them to the grid
 * in batches on the UI thread. The header shows the total row count, and delete is enabled only
 * when rows exist. Delete sends the selected ids to the service and, on success, removes them from
 * the local list instead of searching again.
 */
namespace Qualetec.Plugins.Supplier.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Dynamic;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Threading;
    using System.Windows.Forms;

    using Qualetec.DorlaBex.Proxy;
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Service.Common.Response;
    using Qualetec.Observer;
    using Qualetec.Plugins.Supplier.Contracts;
    using Qualetec.Windows;
    using Qualetec.Windows.Commands;
    using Qualetec.Windows.Common.Commands;
    using Qualetec.Windows.Common.Events;
    using Qualetec.Windows.Common.Presenter;
    using Qualetec.Windows.CommandInfos;
    using Qualetec.Windows.Controls;
    using Button = Qualetec.Windows.Controls.Button;
    using Qualetec.Windows.Interfaces;

    public class ProductPriceBookPresenter : SearchPresenter<IProductPriceBookView>
    {
        #region Constructor

        public ProductPriceBookPresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IProductPriceBookView)
        {
            this.command = command;
            this.commandInfo = commandInfo;
        }

        #endregion

        #region Members

        private Command command;

        private ICommandInfo commandInfo;

        /// <summary>
        /// Grid data source created in PreparePresenter; every search clears and refills it, so it
        /// must exist before the first search.
        /// </summary>
        private AsyncBindingList<ProductPriceBookSummary> _products;

        /// <summary>
        /// Total reported by the server on the latest page; after a delete it becomes the local row
        /// count instead.
        /// </summary>
        private int _totalRows;

        /// <summary>
        /// Subscription of the running load; disposing it stops paging and drops batches not yet
        /// delivered.
        /// </summary>
        private IDisposable _observer;

        /// <summary>
        /// Rows per batch added to the grid; with 1000-row pages, one batch spans three service
        /// pages.
        /// </summary>
        private const int BufferSize = 3000;

        /// <summary>
        /// Token for the AssignCategoryToPriceBookEvent subscription, needed to unsubscribe in
        /// RemoveEventHandlers.
        /// </summary>
        private SubscriptionToken _assignCategoryToken;

        #endregion

        #region Override

        public override void PreparePresenter()
        {
            _products = base.View.ProductPriceBookGrid.CreateSource();

            base.ViewTextHeaderName = "Product Price Book";

            this.AddEventHandlers();

            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            this.SearchProducts();
        }

        /// <summary>
        /// Delete is handled here first; the base handler still runs for every button, Delete
        /// included.
        /// </summary>
        protected override void OnButtonClick(object sender, Button.ButtonType buttonType)
        {
            if (buttonType == Button.ButtonType.Delete)
            {
                this.OnDeleteItem();
            }

            base.OnButtonClick(sender, buttonType);
        }

        #endregion

        #region Search

        /// <summary>
        /// Disposing the previous load before clearing keeps an older search from adding its rows
        /// to the new results.
        /// </summary>
        private void SearchProducts()
        {
            this.DisposeObserver();

            this._products.Clear();

            this.OnSearchProducts();
        }

        private void OnSearchProducts()
        {
            // Buffer groups rows into lists of up to 3000: for 7000 rows the grid receives 3000,
            // 3000, then 1000 at completion, and for 2500 rows a single list of 2500 arrives only
            // when paging ends. Because Finally follows ObserveOn, OnLoadProductsCompleted runs
            // after completion or an error. It also runs when the subscription is disposed by a
            // new search or by Dispose.
            this._observer =
                this.GetAllProducts()
                    .ToObservable(Scheduler.Default)
                    .Buffer(BufferSize)
                    .ObserveOn(SynchronizationContext.Current)
                    .Finally(this.OnLoadProductsCompleted)
                    .Subscribe(
                        (data) =>
                            {
                                try
                                {
                                    // BeginBinding and EndBinding wrap each batch, and the finally
                                    // block makes EndBinding run even if AddRange throws.
                                    this._products.BeginBinding();

                                    this._products.AddRange(data);
                                }
                                finally
                                {
                                    this._products.EndBinding();
                                }
                            },
                        (ex) =>
                            {
                                // Errors end the load and are shown as a warning, including the
                                // exception that GetAllProducts throws for a failed response.
                                ApplicationManager.MessageShowWarning(ex.Message, "Unable to load products");
                            });
        }

        /// <summary>
        /// Shows the header as name and count, for example Product Price Book (2500), and allows
        /// delete only when the count is above zero.
        /// </summary>
        private void OnLoadProductsCompleted()
        {
            var totalRows = this._totalRows;

            ((ISearchView)base.View).HeaderText(string.Format("{0} ({1})", this.ViewTextHeaderName, totalRows));

            this.View.ProductPriceBookGrid.AllowDelete = this._totalRows > 0;
        }

        /// <summary>
        /// Lazy iterator: nothing happens, not even reading the find control's filters, until
        /// enumeration starts on the background scheduler. Pages of 1000 are requested until one
        /// comes back empty, so there is always one more call than there are data pages. For 2500
        /// rows, skips 0, 1000 and 2000 return 1000, 1000 and 500 rows, and skip 3000 returns none.
        /// </summary>
        private IEnumerable<ProductPriceBookSummary> GetAllProducts()
        {
            int take = 1000;
            int skip = 0;

            bool hasMoreRows = true;

            this._totalRows = 0;

            var request =
                new FindProductPriceBookSummaryRequest
                    {
                        Paging = new Paging { Take = take },
                        ProductCode = base.View.FindControl.ProductCode,
                        ProductDescription = base.View.FindControl.ProductDescription,
                        Supplier = base.View.FindControl.SupplierName
                    };

            while (hasMoreRows)
            {
                var response = Agent.ProductService.FindProductPriceBookSummary(request);

                if (response.Success)
                {
                    // Skip advances before the rows are yielded, so the next request is ready when
                    // the consumer asks for more.
                    skip += take;

                    request.Paging.Skip = skip;

                    this._totalRows = response.TotalRows;

                    if (response.Products.Any() == false)
                    {
                        hasMoreRows = false;
                    }

                    foreach (var row in response.Products)
                    {
                        yield return row;
                    }
                }
                else
                {
                    // A failed response stops enumeration with an exception that reaches the
                    // subscription's error handler.
                    throw new Exception(
                        string.IsNullOrWhiteSpace(response.Message)
                            ? "There was a problem loading products"
                            : response.Message);
                }
            }
        }

        #endregion

        #region Private Methods

        #region Event Handlers

        private void AddEventHandlers()
        {
            base.View.FindControl.Search += new EventHandler(FindControl_Search);
            // Category assignments announced through ObserverHelper trigger a fresh search so that
            // the list reflects them.
            this._assignCategoryToken = ObserverHelper.GetEvent<AssignCategoryToPriceBookEvent>()
                .Subscribe(this.OnAssignCategory);
        }

        private void RemoveEventHandlers()
        {
            base.View.FindControl.Search -= new EventHandler(FindControl_Search);
            ObserverHelper.GetEvent<AssignCategoryToPriceBookEvent>().Unsubscribe(this._assignCategoryToken);
        }

        private void FindControl_Search(object sender, EventArgs e)
        {
            SearchProducts();
        }

        private void OnAssignCategory(AssignCategoryToPriceBookEventArgs args)
        {
            this.SearchProducts();
        }

        #endregion

        #region Delete

        /// <summary>
        /// Does nothing when nothing is selected or the user declines. Only a successful service
        /// call changes the local list; on failure the service message, or a default text, is shown
        /// and the list is left as it was.
        /// </summary>
        private void OnDeleteItem()
        {
            var items = base.View.ProductPriceBookGrid.SelectedProductPriceBooks;

            if (items != null && items.Any())
            {
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?",
                                                        "Delete Price Book")
                    == DialogResult.Yes)
                {
                    try
                    {
                        ApplicationManager.ApplicationBusy(true);

                        var request = new DeleteProductPriceBookRequest
                                          {
                                              ProductPriceBookIds = items.Select(p => p.Id).ToArray()
                                          };

                        var response = Agent.ProductService.DeleteProductPriceBook(request);
                        if (response.Success)
                        {
                            try
                            {
                                // Removes the deleted items from the list through the base
                                // synchronization instead of reloading; the finally block
                                // refreshes the count, selection and header even if this throws.
                                this.SyncrhonizeList(this._products, items.ToArray(), RecordState.Deleted);
                            }
                            finally
                            {
                                // The count now comes from the local list because no new server
                                // total is fetched; deleting 2 of 2500 rows shows 2498.
                                this._totalRows = this._products.Count;
                                base.View.ProductPriceBookGrid.SelectFirstRow();

                                this.OnLoadProductsCompleted();
                            }
                        }
                        else
                        {
                            ApplicationManager.MessageShowWarning(
                                string.IsNullOrWhiteSpace(response.Message)
                                    ? "There was a problem deleting the price book"
                                    : response.Message,
                                "Delete Price Book");
                        }
                    }
                    finally
                    {
                        // Clears the busy state on every path, including a service exception.
                        ApplicationManager.ApplicationBusy(false);
                    }
                }
            }
        }

        #endregion

        #region Obsesrver Helpers

        /// <summary>
        /// Does nothing when no load is running, and nulls the field so that a second call has no
        /// effect.
        /// </summary>
        private void DisposeObserver()
        {
            if (this._observer != null)
            {
                this._observer.Dispose();
            }

            this._observer = null;
        }

        #endregion

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.RemoveEventHandlers();

                // Stops any load that is still paging the service.
                this.DisposeObserver();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
