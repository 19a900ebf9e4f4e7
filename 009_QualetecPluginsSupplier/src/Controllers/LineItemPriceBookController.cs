/*
 * Loads every matching price book summary into a picker's grid and turns the user's selection into
 * line items. Loading starts on the control's Load and on each Search. A lazy pager pulls pages of
 * 1000 from the product service on a background scheduler and batches them by 3000. Each batch is
 * appended on the caller's synchronization context, between BeginDataBinding and EndDataBinding on
 * the control. A new search drops the previous subscription first, and disposing the control
 * unhooks the handlers and stops any load in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Proxy;
using Qualetec.Plugins.Supplier.Controls;
using Qualetec.Windows;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View;

namespace Qualetec.Plugins.Supplier.Controllers
{
    public class LineItemPriceBookController
    {
        #region Fields

        LineItemPriceBookControl _control;
        /// <summary>
        /// Binding source created from the grid; every search clears and refills this same list.
        /// </summary>
        AsyncBindingList<ProductPriceBookSummary> _products;

        /// <summary>
        /// Subscription of the running load, or null when none is active; disposing it stops the
        /// lazy page loop from requesting more pages.
        /// </summary>
        IDisposable _observer;

        /// <summary>
        /// Summaries per appended batch, which is three service pages of 1000.
        /// </summary>
        const int BufferSize = 3000;

        #endregion

        #region Constructor

        public LineItemPriceBookController(LineItemPriceBookControl control)
        {
            _control = control;
            _control.FindControl.ShowSupplierItemNumber = false;

            // Creates _products before the handlers are attached, so a search triggered by Load
            // always has a list to clear and fill.
            InitializeData();
            AddEventHandlers();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Makes one FindProductPriceBook call per selected summary and skips any that failed,
        /// whose warning has already been shown, then maps the rest. ToList runs all calls now, so
        /// an empty selection gives an empty list with no service calls.
        /// </summary>
        public IList<LineItem> GetPriceBooksAsLineItems()
        {
            return _control.PriceBookGrid.SelectedProductPriceBooks
                .Select(p => GetProduct(p.Id))
                .Where(p => p != null)
                .Select(CreateLineItem)
                .ToList();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches the full price book for one summary id; on failure it shows a warning and
        /// returns null, and a successful response with no products also yields null.
        /// </summary>
        ProductPriceBook GetProduct(Guid priceBookId)
        {
            var response = Agent.ProductService.FindProductPriceBook(new FindProductPriceBookRequest { ProductIds = new[] { priceBookId } });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to get price book");
                return null;
            }      
            return response.Products.FirstOrDefault();
        }

        /// <summary>
        /// ProductCode fills both ProductCode and PartNumber, while the sub-type, costing, price
        /// type and tax fields are fixed values rather than taken from the price book.
        /// </summary>
        LineItem CreateLineItem(ProductPriceBook priceBook)
        {
            return new LineItem
            {
                ProductId = priceBook.Id,
                LineItemSubType = 8,
                CostingType = 1,
                PriceTypeId = 3,
                ProductCode = priceBook.ProductCode,
                PartNumber = priceBook.ProductCode,
                ProductDescription = priceBook.ProductDescription,
                SupplierId = priceBook.SupplierId,
                TaxType = 0,
                Unit = priceBook.UnitDescription,
                UnitCost = priceBook.UnitCost,
                UnitSell = priceBook.UnitSell,              
            };
        }

        void AddEventHandlers()
        {
            _control.FindControl.Search += FindControl_Search;
            _control.Load += _control_Load;
            _control.Disposed += _control_Disposed;
        }

        /// <summary>
        /// Mirrors AddEventHandlers exactly, so the controller stops reacting once the control is
        /// disposed.
        /// </summary>
        void RemoveEventHandlers()
        {
            _control.FindControl.Search -= FindControl_Search;
            _control.Load -= _control_Load;
            _control.Disposed -= _control_Disposed;
        }

        void FindControl_Search(object sender, EventArgs e)
        {
            SearchProducts();
        }

        void _control_Load(object sender, EventArgs e)
        {
            SearchProducts();
        }

        void _control_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }

        void InitializeData()
        {
            _products = _control.PriceBookGrid.CreateSource();
        }

        void SearchProducts()
        {
            // The old subscription is dropped before the list is cleared, so batches from an
            // earlier search cannot land in the new results.
            DisposeObserver();

            _products.Clear();

            OnSearchProducts();
        }

        void OnSearchProducts()
        {
            // Binding is ended later, in OnCompleted or the error handler, because the load
            // finishes asynchronously.
            _control.BeginDataBinding();

            // ObserveOn uses the context current at subscription, so appends run on the thread
            // that started the search. For example, 2500 matches arrive as one batch of 2500 at
            // completion, and 7000 arrive as batches of 3000, 3000 and 1000.
            _observer = GetAllProducts().ToObservable(Scheduler.Default)
                .Buffer(BufferSize)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Finally(() => { })
                .Subscribe(
                    data =>
                    {
                        try
                        {
                            // Brackets each batch so the list takes it as one bulk change; finally
                            // closes the bracket even if AddRange throws.
                            _products.BeginBinding();
                            _products.AddRange(data);
                        }
                        finally
                        {
                            _products.EndBinding();
                        }
                    },
                    ex => { _control.EndDataBinding(); ApplicationManager.MessageShowWarning(ex.Message, "Unable to load products"); },
                    OnCompleted );
        }

        /// <summary>
        /// Runs once every page has been delivered; failures take the separate error handler, which
        /// also calls EndDataBinding before showing the message.
        /// </summary>
        void OnCompleted()
        {
            _control.EndDataBinding();
        }

        /// <summary>
        /// Lazily pages through the summary service using the find control's filters and yields
        /// each summary. It stops only after a page comes back empty, so 2500 matches take four
        /// calls returning 1000, 1000, 500 and 0. A failed response throws, and the exception
        /// reaches the subscriber's error handler.
        /// </summary>
        IEnumerable<ProductPriceBookSummary> GetAllProducts()
        {
            const int pageSize = 1000;

            bool shouldRunAgain = true;

            int skipQty = 0;

            // Filters are read once per search, when enumeration begins; Skip keeps its default on
            // the first request.
            var request = new FindProductPriceBookSummaryRequest
                              {
                                  Paging = new System.Linq.Dynamic.Paging
                                               {
                                                   Take = pageSize
                                               },
                                  CategoryId = _control.FindControl.CategoryId,
                                  ProductCode = _control.FindControl.ProductCode,
                                  ProductDescription = _control.FindControl.ProductName,
                                  Supplier = _control.FindControl.SupplierName
                              };

            while (shouldRunAgain)
            {
                var result = Agent.ProductService.FindProductPriceBookSummary(request);
                if (result.Success)
                {
                    // Skip advances before this page is yielded, so the next request already
                    // points past these rows.
                    skipQty += pageSize;
                    request.Paging.Skip = skipQty;

                    // Only an empty page ends the loop; a short but non-empty page still leads to
                    // one more request.
                    if (!result.Products.Any())
                    {
                        shouldRunAgain = false;
                    }

                    foreach (var summary in result.Products)
                    {
                        yield return summary;
                    }
                }
                else
                {
                    // Falls back to a generic message when the service gives none.
                    throw new Exception(String.IsNullOrWhiteSpace(result.Message) ? "There was a problem loading products" : result.Message);
                }
            }
        }

        /// <summary>
        /// Disposes any active subscription and clears the field, so repeated calls do nothing
        /// further.
        /// </summary>
        void DisposeObserver()
        {
            if (_observer != null)
            {
                _observer.Dispose();
            }

            _observer = null;
        }

        /// <summary>
        /// Runs from the control's Disposed event: unhooks all three handlers and stops any load
        /// still running.
        /// </summary>
        void Dispose()
        {
            RemoveEventHandlers();
            DisposeObserver();
        }

        #endregion
    }
}
